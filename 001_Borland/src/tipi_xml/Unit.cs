/*
 * Turns a file of fixed-width claim lines into an XML document, then writes a control file listing
 * the documents produced. CreerXML loads the file named by fInput and names its output M plus the
 * attestation number from the first line. It hands each line to CreerDP, which writes one DP
 * element with its ACTE, PERS_ASSU and VISITE children. EcrireAttribut and EcrireAttrZero copy a
 * field at a given offset and length into an attribute, skipping blank optional fields, and
 * EcrireAttrZero also skips all-zero ones. CreerFichCtrl writes one FICH_DP entry per existing M
 * file into FICH_CTRL.xml and hands that file to ChargerLesFichTransmis.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Windows;
using System.Xml;
using tipi_principale;
using tipi_global;
using tipi_charFR;

namespace tipi_xml
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_main.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_principale.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_charFR.Unit).TypeHandle);
			tipi_xml();
		}
		/// <summary>
		/// Name of the input file, joined to cDirRalnevo with no separator added. It must be set
		/// before CreerXML is called.
		/// </summary>
		public static String fInput;

		/// <summary>
		/// CreerFichCtrl sets this to the full path of the last M file it found.
		/// </summary>
		public static String nomFichXml;
		public static void CreerXML()
		{
			XmlTextWriter docXML = null;
			int idx;
			TStringList lesDP = new TStringList();
			try
			{
				lesDP.LoadFromFile(tipi_global.Unit.cDirRalnevo + fInput);
				string no_att, ligne, lignechar;
				int nb_dp = lesDP.Count;
				// (-1)+11 is 10, so characters 10 to 16 of the first line hold the attestation
				// number, the same span CreerDP writes as ATTES.
				no_att = lesDP.get_Strings(0).Substring((-1) + 11, 7);
				// The output goes to cDirRalnevo plus M, the attestation and .xml, for example
				// M1234567.xml, replacing any file with that name.
				docXML = new XmlTextWriter(tipi_global.Unit.cDirRalnevo + "M" + no_att + ".xml", System.Text.Encoding.UTF8);
				docXML.Formatting = Formatting.Indented;
				docXML.WriteStartDocument();
				// The root element DP_RACIN uses the prefix ns0 bound to the namespace given here,
				// and every DP element is written inside it.
				docXML.WriteStartElement("ns0", "DP_RACIN", "http://tempuri.org/DP_MED.xsd");
				{
					idx = 0;
					int __forLimit2 = (nb_dp);
					for (; idx < __forLimit2; idx++)
					{
						ligne = lesDP.get_Strings(idx);
						// Each line passes through ValiderStr before its fixed offsets are read,
						// so that function must keep the line length or every offset below shifts.
						// A line whose trailing blanks were stripped gets them back.
						lignechar = tipi_charFR.Unit.ValiderStr(ligne).PadRight(648);
						CreerDP(docXML, lignechar);
					} // end of for
				} // end of for-block
				docXML.Flush();
				docXML.Close();
				TObjectHelper.Free(docXML);
			}
			catch (Exception e)
			{
				// The partly written XML file is closed, so that it is not left locked.
				if (docXML != null) docXML.Close();
				Borland.Delphi.System.Unit.exceptObject = e;
				Exception E = e;
				MessageBox.Show(E.Message, "CreerXml");
				Borland.Delphi.System.Unit.exceptObject = null;
			}
			// lesDP is freed after the try, on both the success path and the error path.
			lesDP.Free();
		} // end of CreerXML

		/// <summary>
		/// Maps one fixed-width claim line onto a DP element. Every Substring assumes the line is
		/// at least 648 characters long, as CreerXML pads it.
		/// </summary>
		public static void CreerDP(XmlTextWriter docXML, string LigneRam)
		{
			string code;
			// Characters 0 and 1 hold the CHN code, which is written trimmed.
			code = LigneRam.Substring(0 + 0, 2);
			// A line with a blank 2-character code writes no DP element.
			if ((code).Trim() != "")
			{
				docXML.WriteStartElement("DP");
				docXML.WriteAttributeString("CHN", (code).Trim());
				EcrireAttribut(docXML, LigneRam, "ENRG", 0 + 2, 1, true);
				// TRNSM comes from the ParmNoIntervenant setting, not from the line.
				docXML.WriteAttributeString("TRNSM", tipi_global.Unit.ParmNoIntervenant);
				// DISP, ATTES and NCE pass false, so they are written even when blank and keep any
				// padding spaces.
				EcrireAttribut(docXML, LigneRam, "DISP", 0 + 165, 6, false);
				EcrireAttribut(docXML, LigneRam, "CPTE_ADMN", 0 + 172, 4, true);
				EcrireAttribut(docXML, LigneRam, "ATTES", 0 + 10, 7, false);
				EcrireAttribut(docXML, LigneRam, "NCE", 0 + 18, 4, false);
				EcrireAttribut(docXML, LigneRam, "DISP_REFNT", 0 + 177, 6, true);

				// The diagnosis is trimmed first. A 4-character value is written as is, a
				// 3-character value gets a 9 appended (123 becomes 1239), and anything shorter
				// writes no DIAGN.
				code = (LigneRam.Substring(0 + 184, 4)).Trim();
				if (code != String.Empty && code.Length == 4)
					docXML.WriteAttributeString("DIAGN", code);
				else if (code.Length == 3)
					docXML.WriteAttributeString("DIAGN", code + "9");

				// ETAB uses EcrireAttrZero, so 00000 is left out as well as a blank field.
				EcrireAttrZero(docXML, LigneRam, "ETAB", 0 + 188, 5, true);
				EcrireAttribut(docXML, LigneRam, "ADMIS", 0 + 193, 6, true);
				EcrireAttribut(docXML, LigneRam, "SORTI", 0 + 199, 6, true);
				EcrireAttribut(docXML, LigneRam, "KM", 0 + 205, 3, true);
				EcrireAttribut(docXML, LigneRam, "MNT_KM", 0 + 208, 5, true);
				// ACCID at 642 for 6 characters ends at 648, the padded line length, which makes
				// it the furthest field read.
				EcrireAttribut(docXML, LigneRam, "ACCID", 0 + 642, 6, true);

				// TOT_DEM is always present, because a blank field is written as 000000.
				if ((LigneRam.Substring(0 + 416, 6)).Trim() == String.Empty)
					docXML.WriteAttributeString("TOT_DEM", "000000");
				else
					EcrireAttribut(docXML, LigneRam, "TOT_DEM", 0 + 416, 6, true);

				EcrireAttribut(docXML, LigneRam, "COMPL", 0 + 422, 200, true);
				EcrireAttribut(docXML, LigneRam, "CS", 0 + 637, 5, true);
				// Children are written only after all the DP attributes, because XmlTextWriter
				// accepts attributes only while the start tag is still open.
				CreerActe(docXML, LigneRam);
				CreerPersonne(docXML, LigneRam);
				CreerVisite(docXML, LigneRam);
				docXML.WriteEndElement();
			}
		} // end of CreerDP

		public static void CreerActe(XmlTextWriter docXML, string LigneRam)
		{
			int i;
			int NbActe = 0;
			// Acts are 25-character blocks starting at 240, 265 and 290. The count is 0 when the
			// first date is blank, whatever follows. Otherwise the last non-blank date among the
			// second and third sets it, so a blank second date with a filled third gives 3, and
			// the loop below skips the blank block.
			string date = LigneRam.Substring(0 + 240, 6);
			if ((date).Trim() != "")
			{
				NbActe = (1);
				date = LigneRam.Substring(0 + 265, 6);
				if ((date).Trim() != "")
					NbActe = (2);
				date = LigneRam.Substring(0 + 290, 6);
				if ((date).Trim() != "")
					NbActe = (3);
			} // fin du then

			{
				i = 0;
				int __forLimit3 = (-1) + NbActe;
				for (; i <= __forLimit3; i++)
				{
					date = (LigneRam.Substring(0 + (240 + 25 * i), 6)).Trim();
					if (date != "")
					{
						docXML.WriteStartElement("ACTE");
						// Within block i the fields are DAT at +0, PLAGE_HRE at +6, ACTE at +7,
						// ROLE at +12, MODIF at +13, UNIT at +16 and MNT at +19 for 6, which ends
						// at +25 where the next block starts. For i = 1, DAT is at 265.
						EcrireAttribut(docXML, LigneRam, "DAT", (0 + (240 + 25 * i)), 6, true);
						EcrireAttrZero(docXML, LigneRam, "PLAGE_HRE", (0 + (246 + 25 * i)), 1, true);
						EcrireAttribut(docXML, LigneRam, "ACTE", (0 + (247 + 25 * i)), 5, true);
						EcrireAttribut(docXML, LigneRam, "ROLE", (0 + (252 + 25 * i)), 1, true);
						EcrireAttrZero(docXML, LigneRam, "MODIF", (0 + (253 + 25 * i)), 3, true);
						EcrireAttribut(docXML, LigneRam, "UNIT", (0 + (256 + 25 * i)), 3, true);
						EcrireAttrZero(docXML, LigneRam, "MNT", (0 + (259 + 25 * i)), 6, true);
						docXML.WriteEndElement();
					} // end of begin-block
				} // end of for
			} // end of for-block
		} // end of CreerActe

		public static void CreerPersonne(XmlTextWriter docXML, string LigneRam)
		{
			// Attributes are written in the order of these calls, not by offset, so CAM comes last
			// although it sits at 84.
			docXML.WriteStartElement("PERS_ASSU");
			EcrireAttribut(docXML, LigneRam, "NAM", 0 + 22, 12, true);
			EcrireAttribut(docXML, LigneRam, "PRE", 0 + 34, 20, true);
			EcrireAttribut(docXML, LigneRam, "NOM", 0 + 54, 30, true);
			EcrireAttribut(docXML, LigneRam, "NAISS", 0 + 90, 8, true);
			// An H in either case at position 98 is written as SEXE M, and any other non-blank
			// character is copied as is.
			if (Borland.Vcl.SysUtils.Unit.UpperCase(LigneRam.Substring(0 + 98, 1)) == "H")
				docXML.WriteAttributeString("SEXE", "M");
			else
				EcrireAttribut(docXML, LigneRam, "SEXE", 0 + 98, 1, true);
			EcrireAttribut(docXML, LigneRam, "EXPIR_CAM", 0 + 86, 4, true);
			EcrireAttribut(docXML, LigneRam, "ADR_1", 0 + 99, 30, true);
			EcrireAttribut(docXML, LigneRam, "ADR_2", 0 + 129, 30, true);
			// With ParmCbCPvalide set, CP is written only if CodePostalValide accepts the 6
			// characters. Otherwise any non-blank value is written.
			if (tipi_global.Unit.ParmCbCPvalide)
			{
				if (tipi_global.Unit.CodePostalValide(LigneRam.Substring(0 + 159, 6)))
					EcrireAttribut(docXML, LigneRam, "CP", 0 + 159, 6, true);
			}
			else
				EcrireAttribut(docXML, LigneRam, "CP", 0 + 159, 6, true);
			EcrireAttribut(docXML, LigneRam, "CAM", 0 + 84, 2, true);
			docXML.WriteEndElement();
		} // end of CreerPersonne

		public static void CreerVisite(XmlTextWriter docXML, string LigneRam)
		{
			int i;
			int NbActe = 0;
			// Visits are 31-character blocks at 323, 354 and 385, keyed on the 4-character
			// year-month and counted by the same rule as acts in CreerActe.
			string annee = LigneRam.Substring(0 + 323, 4);
			if ((annee).Trim() != "")
			{
				NbActe = (1);
				annee = LigneRam.Substring(0 + 354, 4);
				if ((annee).Trim() != "")
					NbActe = (2);
				annee = LigneRam.Substring(0 + 385, 4);
				if ((annee).Trim() != "")
					NbActe = (3);
			} // fin du then
			{
				i = 0;
				int __forLimit4 = (-1) + NbActe;
				for (; i <= __forLimit4; i++)
				{
					annee = Borland.Vcl.SysUtils.Unit.Trim(LigneRam.Substring(0 + 323 + 31 * i, 4));
					if (annee != "")
					{
						docXML.WriteStartElement("VISITE");
						// For i = 2 the block starts at 323 + 62 = 385, and MNT is read at 411 for
						// 5 characters, ending at 416 where TOT_DEM begins.
						EcrireAttribut(docXML, LigneRam, "AN_MOIS", (0 + (323 + 31 * i)), 4, true);
						EcrireAttribut(docXML, LigneRam, "JR", (0 + (327 + 31 * i)), 14, true);
						EcrireAttribut(docXML, LigneRam, "ACTE", (0 + (342 + 31 * i)), 5, true);
						EcrireAttribut(docXML, LigneRam, "NBR", (0 + (347 + 31 * i)), 2, true);
						EcrireAttrZero(docXML, LigneRam, "MNT", (0 + (349 + 31 * i)), 5, true);
						docXML.WriteEndElement();
					} // end of begin-block
				} // end of for
			} // end of for-block
		} // end of CreerVisite

		internal static void EcrireFichDP(XmlTextWriter dCtrl, string NoAttes, string NbrTotDp, string TotEnvoi)
		{
			dCtrl.WriteStartElement("FICH_DP");
			dCtrl.WriteAttributeString("NO_ATTES", NoAttes);
			dCtrl.WriteAttributeString("NBR_TOT_DP", NbrTotDp);
			dCtrl.WriteAttributeString("TOT_ENVOI", TotEnvoi);
			// REMU and LOGCL are fixed values, and NOM_FICH rebuilds the name CreerXML gives its
			// output for the same attestation.
			dCtrl.WriteAttributeString("REMU", "M");
			dCtrl.WriteAttributeString("NOM_FICH", "M" + NoAttes + ".xml");
			dCtrl.WriteAttributeString("DEVPR", tipi_global.Unit.ParmNoIntervenant);
			dCtrl.WriteAttributeString("LOGCL", "CyberRalnevo");
			dCtrl.WriteAttributeString("VERSI", tipi_global.Unit.Avoir_Version());
			dCtrl.WriteEndElement();
		} // end of EcrireFichDP

		public static void CreerFichCtrl(ref string PreAttes, ref TStringList MaStringList)
		{
			StreamReader s;
			int i;
			XmlTextWriter dCtrl;
			int ListeCount;
			string ligne;
			string sds;
			DirectoryInfo DirInfo;
			string NbrTotDp = default(string), TotEnvoi = default(string);
			// Nothing is written when the list is empty, but ChargerLesFichTransmis below still
			// runs on whatever FICH_CTRL.xml already exists at that path.
			if (MaStringList.Count > 0)
			{
				dCtrl = new XmlTextWriter(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", System.Text.Encoding.UTF8);
				dCtrl.Formatting = Formatting.Indented;
				dCtrl.WriteStartDocument();
				dCtrl.WriteStartElement("ns0", "FICH_CTRL", "http://tempuri.org/FICH_CTRL.xsd");
				DirInfo = new DirectoryInfo(tipi_global.Unit.cDirRalnevo);
				// PreAttes returns the first 7 characters of the first entry to the caller and is
				// set before any file is read.
				PreAttes = MaStringList.get_Strings(0).Substring(0, 7);
				ListeCount = MaStringList.Count;
				{
					i = 0;
					int __forLimit5 = ListeCount - 1;
					for (; i <= __forLimit5; i++)
					{
						// The first 7 characters of each entry name its .req file. A missing file
						// throws out of this method, since no catch surrounds the loop.
						s = new StreamReader(tipi_global.Unit.cDirRalnevo + MaStringList.get_Strings(i).Substring(0, 7) + ".req");
						ligne = s.ReadLine();
						s.Close();
						// A first line too short to hold an attestation is skipped.
						if (ligne != null && ligne.Length >= 7 && System.IO.File.Exists(tipi_global.Unit.cDirRalnevo + "M" + ligne.Substring(0, 7) + ".xml") && (ligne).Trim() != "")
						{
							nomFichXml = tipi_global.Unit.cDirRalnevo + "M" + ligne.Substring(0, 7) + ".xml";
							// GetTotEnvoi fills NbrTotDp and TotEnvoi by ref from the M file, and
							// a FICH_DP entry is written only when it returns true. The File.Move
							// below throws if a .req.bkp with that name already exists.
							if (tipi_global.Unit.GetTotEnvoi(nomFichXml, ref NbrTotDp, ref TotEnvoi))
							{
								sds = ligne.Substring(0, 7);
								EcrireFichDP(dCtrl, sds, NbrTotDp, TotEnvoi);
							} // end of then
							// The request file is renamed to .req.bkp so it is not picked up again.
							// This happens even when GetTotEnvoi fails and no entry is written.
							System.IO.File.Move(tipi_global.Unit.cDirRalnevo + ligne.Substring(0, 7) + ".req", tipi_global.Unit.cDirRalnevo + ligne.Substring(0, 7) + ".req.bkp");
						} // end of then
					} // end of for
				} // end of for-block
				// Closes FICH_CTRL and the document so that the file is complete before it is
				// handed on below.
				dCtrl.WriteEndElement();
				dCtrl.WriteEndDocument();
				dCtrl.Flush();
				dCtrl.Close();
			} // fin du if MaStringList.Count
			tipi_global.Unit.ChargerLesFichTransmis(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", "XML à l'acte");
		} // end of CreerFichCtrl

		public static void EcrireAttribut(XmlTextWriter docXML, string LigneRam, string NomChamp, int Position, int Longueur, bool Facultatif)
		{
			// Substring throws if Position plus Longueur passes the end of the line. The value is
			// written untrimmed, with its padding.
			string st = LigneRam.Substring(Position, Longueur);
			if (Facultatif)
			{
				if (Borland.Vcl.SysUtils.Unit.Trim(st) != "")
					docXML.WriteAttributeString(NomChamp, st);
			} // end of then
			else
				docXML.WriteAttributeString(NomChamp, st);
		} // end of EcrireAttribut

		public static void EcrireAttrZero(XmlTextWriter docXML, string LigneRam, string NomChamp, int Position, int Longueur, bool Facultatif)
		{
			// The value is compared with a run of zeros of its own length, so 000000 is omitted
			// and 000150 is written. The zero string has 15 characters, which caps the field
			// length. Every call here passes 6 or fewer with Facultatif true.
			string st = LigneRam.Substring(Position, Longueur);
			if (Facultatif)
			{
				if (Borland.Vcl.SysUtils.Unit.Trim(st) != "")
					if (st != "000000000000000".Substring(0, st?.Length ?? 0))
						docXML.WriteAttributeString(NomChamp, st);
			} // end of then
			else
				docXML.WriteAttributeString(NomChamp, st);
		} // end of EcrireAttrZero

		public static void tipi_xml()
		{
		}

	} // end of Unit

} // end of namespace tipi_xml
