/*
 * Converts a fixed-width text batch into an XML document of DP elements and writes a FICH_CTRL.xml
 * control file listing the documents produced. A caller sets fInput and calls CreerXML. CreerXML
 * reads the file from ParmDirRalnevo, names the output D<seven characters of line one>.xml in
 * cDirRalnevo and passes each cleaned line to CreerDP, which adds the insured person through
 * CreerPersonne and up to eight acts through CreerActe. CreerFichCtrl then walks the batch list,
 * pairs each .req file with its XML and passes the control file path to ChargerLesFichTransmis.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.Windows.Forms;
using Borland.Delphi.System;
using System.Xml;

namespace tipi_xml3
{
	using tipi_global;

	public class Unit
	{
		/// <summary>
		/// Input file name, relative to ParmDirRalnevo; it must be set before CreerXML runs.
		/// </summary>
		public static string fInput;

		/// <summary>
		/// Full path of the last XML file that CreerFichCtrl examined.
		/// </summary>
		public static string nomFichXml;

		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_charFR.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			tipi_xml3();
		}

		/// <summary>
		/// Writes the slice starting at Position untrimmed; an optional all-blank slice is left
		/// out. A line shorter than Position + Longueur throws ArgumentOutOfRangeException.
		/// </summary>
		public static void EcrireAttribut(XmlTextWriter docXML, string LigneDnt, string NomChamp, int Position, int Longueur, bool Facultatif)
		{
			string ValDnt;
			
			ValDnt = LigneDnt.Substring(Position, Longueur);
			
			if (Facultatif)
			{
				if ((Borland.Vcl.SysUtils.Unit.Trim(ValDnt)).CompareTo("") != 0)
					docXML.WriteAttributeString(NomChamp, ValDnt);
			}
			else
				docXML.WriteAttributeString(NomChamp, ValDnt);
		}

		/// <summary>
		/// Like EcrireAttribut, but an optional slice made only of zeros is also dropped. The slice
		/// is compared with that many zeros, so MNT 000000 is skipped and 000150 is written. The
		/// template holds 15 zeros, so a Longueur above 15 makes the comparison throw.
		/// </summary>
		public static void EcrireAttrZero(XmlTextWriter docXML, string LigneDnt, string NomChamp, int Position, int Longueur, bool Facultatif)
		{
			string ValDnt;

            ValDnt = LigneDnt.Substring(Position, Longueur);

			if (Facultatif)
			{
				if ((Borland.Vcl.SysUtils.Unit.Trim(ValDnt)).CompareTo("") != 0)
					if ((ValDnt).CompareTo("000000000000000".Substring(0, ValDnt.Length)) != 0)
					docXML.WriteAttributeString(NomChamp, ValDnt);
			}
			else
				docXML.WriteAttributeString(NomChamp, ValDnt);
		}

		public static void CreerXML()
		{
			XmlTextWriter docXml = null;
			Borland.Vcl.Classes.TStringList MaStringList;
			int i, upb;
			string CleProvinc, Ligne, TmpStr;

			MaStringList = new Borland.Vcl.Classes.TStringList();

			try
			{
				MaStringList.LoadFromFile(tipi_global.Unit.ParmDirRalnevo + "\\" + fInput);
				upb = MaStringList.Count;
				CleProvinc = MaStringList.get_Strings(0).Substring(10, 7);

				docXml = new XmlTextWriter(tipi_global.Unit.cDirRalnevo + "D" + CleProvinc + ".xml", System.Text.Encoding.UTF8);
				docXml.Formatting = System.Xml.Formatting.Indented;
				docXml.WriteStartDocument();
				docXml.WriteStartElement("ns0", "DP_RACIN", "http://tempuri.org/DP_DENTI.xsd");

				for (i = 0; i <= (upb - 1); i++)
				{
					Ligne = MaStringList.get_Strings(i);

					TmpStr = tipi_charFR.Unit.ValiderStr(Ligne);
					CreerDP(docXml, TmpStr);
				}
				docXml.Flush();
				docXml.Close();
			}
			catch (System.Exception E)
			{
				if (docXml != null) docXml.Close();
				MessageBox.Show(E.Message, "Erreur: CreerXml - Dentiste");
			}
			MaStringList.Free();
		}

		/// <summary>
		/// CHN is the trimmed first two characters, and TRNSM is always ParmNoIntervenant; every
		/// other attribute is an optional slice of the line. The PERS_ASSU and ACTE children are
		/// written only after all attributes, because XmlTextWriter accepts attributes only before
		/// child content.
		/// </summary>
		public static void CreerDP(XmlTextWriter docXML, string LigneDnt)
		{
			string InterAtteSale;
			
			InterAtteSale = LigneDnt.Substring(0, 2);

			// A blank two-character prefix skips the whole element.
			if ((InterAtteSale.Trim()).CompareTo("") != 0)
			{
				docXML.WriteStartElement("DP");
				docXML.WriteAttributeString("CHN", InterAtteSale.Trim());

				EcrireAttribut(docXML, LigneDnt, "ENRG", 2, 1, true);

				docXML.WriteAttributeString("TRNSM", tipi_global.Unit.ParmNoIntervenant);

				EcrireAttribut(docXML, LigneDnt, "DISP", 165, 6, true);
				EcrireAttribut(docXML, LigneDnt, "CPTE_ADMN", 172, 4, true);
				EcrireAttribut(docXML, LigneDnt, "ATTES", 10, 7, true);
				EcrireAttribut(docXML, LigneDnt, "NCE", 18, 4, true);
				EcrireAttribut(docXML, LigneDnt, "DISP_REFNT", 177, 6, true);

				// DIAGN is the trimmed four characters at 184. Four characters are written as they
				// are, and three get a 9 appended, so 123 becomes 1239; anything shorter is
				// omitted.
				InterAtteSale = Borland.Vcl.SysUtils.Unit.Trim(LigneDnt.Substring(184, 4));

				if ((InterAtteSale).CompareTo("") != 0 && InterAtteSale.Length == 4)
					docXML.WriteAttributeString("DIAGN", InterAtteSale);
				else
					if (InterAtteSale.Length == 3)
						docXML.WriteAttributeString("DIAGN", InterAtteSale + "9");


				EcrireAttrZero(docXML, LigneDnt, "ETAB", 188, 5, true);

				EcrireAttribut(docXML, LigneDnt, "ADMIS", 193, 6, true);
				EcrireAttribut(docXML, LigneDnt, "SORTI", 199, 6, true);
				EcrireAttribut(docXML, LigneDnt, "SERV", 205, 6, true);


				EcrireAttribut(docXML, LigneDnt, "TOT_DEM", 416, 6, true);

				EcrireAttribut(docXML, LigneDnt, "COMPL", 480, 200, true);

				EcrireAttribut(docXML, LigneDnt, "CS", 695, 5, true);
				EcrireAttribut(docXML, LigneDnt, "AUTOR", 700, 6, true);
				EcrireAttribut(docXML, LigneDnt, "DAT_AUTOR", 706, 6, true);

				CreerPersonne(docXML, LigneDnt);
				CreerActe(docXML, LigneDnt);
				docXML.WriteEndElement();
			}
		}

		/// <summary>
		/// NAISS, eight characters at 90, is written only when NaissValide accepts it and it is not
		/// all zeros. EXPIR_CAM precedes NAISS in the line but is written after SEXE.
		/// </summary>
		public static void CreerPersonne(XmlTextWriter docXML, string LigneDnt)
		{
			docXML.WriteStartElement("PERS_ASSU");

			EcrireAttribut(docXML, LigneDnt, "NAM", 22, 12, true);
			EcrireAttribut(docXML, LigneDnt, "PRE", 34, 20, true);
			EcrireAttribut(docXML, LigneDnt, "NOM", 54, 30, true);

			if (tipi_global.Unit.NaissValide(LigneDnt.Substring(90, 8)))
				if ((LigneDnt.Substring(90, 8).CompareTo("00000000")) != 0)
					EcrireAttribut(docXML, LigneDnt, "NAISS", 90, 8, true);

			EcrireAttribut(docXML, LigneDnt, "SEXE", 98, 1, true);

			EcrireAttribut(docXML, LigneDnt, "EXPIR_CAM", 86, 4, true);

			EcrireAttribut(docXML, LigneDnt, "ADR_1", 99, 30, true);
			EcrireAttribut(docXML, LigneDnt, "ADR_2", 129, 30, true);
			EcrireAttribut(docXML, LigneDnt, "CP", 159, 6, true);

			docXML.WriteEndElement();
		}

		/// <summary>
		/// Acts are 22-character blocks starting at 240, at most eight, and the loop stops at the
		/// first block whose first six characters are blank. For NumActe 1, ACTE is 262-266, DENT
		/// 267-268, SURF 269-270, ROLE 271, MODIF 272-274, UNIT 276-277 and MNT 278-283.
		/// </summary>
		public static void CreerActe(XmlTextWriter docXML, string LigneDnt)
		{
			int NumActe;
			string UnitVal;

			NumActe = 0;
			while (((Borland.Vcl.SysUtils.Unit.Trim(LigneDnt.Substring(240 + (22 * NumActe), 6))).CompareTo("") != 0) && (NumActe < 8))
			{
				docXML.WriteStartElement("ACTE");

				EcrireAttribut(docXML, LigneDnt, "ACTE", 240 + (22 * NumActe), 5, true);
				EcrireAttribut(docXML, LigneDnt, "ROLE", 249 + (22 * NumActe), 1, true);

				EcrireAttrZero(docXML, LigneDnt, "MODIF", 250 + (22 * NumActe), 3, true);

				if ((Borland.Vcl.SysUtils.Unit.Trim(LigneDnt.Substring(254 + (22 * NumActe), 2))).CompareTo("") != 0)
				{
					// A non-blank two-character unit count is padded to three, so 12 becomes 012;
					// the slice is untrimmed, so a trailing blank stays in the value.
					UnitVal = "0" + LigneDnt.Substring(254 + (22 * NumActe), 2);
					docXML.WriteAttributeString("UNIT", UnitVal);
				}

				EcrireAttrZero(docXML, LigneDnt, "MNT", 256 + (22 * NumActe), 6, true);

				// A one-character tooth number gets a leading zero, so 5 becomes 05. A
				// two-character value goes through EcrireAttribut unchanged, and a blank one is
				// skipped.
				if ((Borland.Vcl.SysUtils.Unit.Trim(LigneDnt.Substring(245 + (22 * NumActe), 2))).Length != 2 &&
				 (Borland.Vcl.SysUtils.Unit.Trim(LigneDnt.Substring(245 + (22 * NumActe), 2))).CompareTo(string.Empty) != 0)
					docXML.WriteAttributeString("DENT", "0" + Borland.Vcl.SysUtils.Unit.Trim(LigneDnt.Substring(245 + (22 * NumActe), 2)));
				else
					EcrireAttribut(docXML, LigneDnt, "DENT", 245 + (22 * NumActe), 2, true);

				EcrireAttribut(docXML, LigneDnt, "SURF", 247 + (22 * NumActe), 2, true);

				docXML.WriteEndElement();

				NumActe++;
			}
		}

		/// <summary>
		/// Attributes are filled by position: the third argument becomes NBR_TOT_DP and the fourth
		/// TOT_ENVOI. NOM_FICH is rebuilt from NoAttes in the same D&lt;attestation&gt;.xml form
		/// that CreerXML writes.
		/// </summary>
		internal static void CreerFichDP(XmlTextWriter dCtrl, string NoAttes, string NbrTotDp, string TotEnvoi)
		{
			dCtrl.WriteStartElement("FICH_DP");
			dCtrl.WriteAttributeString("NO_ATTES", NoAttes);
			dCtrl.WriteAttributeString("NBR_TOT_DP", NbrTotDp);
			dCtrl.WriteAttributeString("TOT_ENVOI", TotEnvoi);
			dCtrl.WriteAttributeString("REMU", "D");
			dCtrl.WriteAttributeString("NOM_FICH", "D" + NoAttes + ".xml");
			dCtrl.WriteAttributeString("DEVPR", tipi_global.Unit.ParmNoIntervenant);
			dCtrl.WriteAttributeString("LOGCL", "CyberRalnevo");
			dCtrl.WriteAttributeString("VERSI", tipi_global.Unit.Avoir_Version());
			dCtrl.WriteEndElement();
		}

		/// <summary>
		/// With a non-empty list, PreAttes becomes the first seven characters of entry 0. For every
		/// entry, the first line of &lt;first seven characters&gt;.req in cDirRalnevo is read. When
		/// D&lt;line characters 0 to 6&gt;.xml exists, GetTotEnvoi decides whether a FICH_DP is
		/// added, and the .req is renamed to .req.bkp either way. A missing .req throws and is not
		/// caught here.
		/// </summary>
		public static void CreerFichCtrl(ref string PreAttes, ref Borland.Vcl.Classes.TStringList MaStringList)
		{
			System.IO.StreamReader docReq;
			int i, upb;
			XmlTextWriter docCtrl;
			string Ligne, NoAttes, NbrTotDct = null, TotEnvoi = null;
			System.IO.DirectoryInfo ReqDir;

			if (MaStringList.Count > 0)
			{
				docCtrl = new XmlTextWriter(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", System.Text.Encoding.UTF8);
				docCtrl.Formatting = System.Xml.Formatting.Indented;

				docCtrl.WriteStartDocument();
				docCtrl.WriteStartElement("ns0", "FICH_CTRL", "http://tempuri.org/FICH_CTRL.xsd");

				ReqDir = new System.IO.DirectoryInfo(tipi_global.Unit.cDirRalnevo);
				PreAttes = MaStringList.get_Strings(0).Substring(0, 7);
				
				upb = MaStringList.Count;
				
				for (i = 0; i <= (upb - 1); i++)
				{
					docReq = new System.IO.StreamReader(tipi_global.Unit.cDirRalnevo + MaStringList.get_Strings(i).Substring(0, 7) + ".req");

					Ligne = docReq.ReadLine();
					docReq.Close();
					// A first line too short to hold an attestation is skipped.
					if (Ligne != null && Ligne.Length >= 7 && (System.IO.File.Exists(tipi_global.Unit.cDirRalnevo + "D" + Ligne.Substring(0, 7) + ".xml")) && (Ligne.Trim()).CompareTo("") != 0)
					{
						nomFichXml = tipi_global.Unit.cDirRalnevo + "D" + Ligne.Substring(0, 7) + ".xml";

						if (tipi_global.Unit.GetTotEnvoi(nomFichXml, ref TotEnvoi, ref NbrTotDct))
						{
							NoAttes = Ligne.Substring(0, 7);
							// TotEnvoi and NbrTotDct hold what GetTotEnvoi returned through its
							// ref parameters.
							CreerFichDP(docCtrl, NoAttes, TotEnvoi, NbrTotDct);
						}

						System.IO.File.Move(tipi_global.Unit.cDirRalnevo + Ligne.Substring(0, 7) + ".req", tipi_global.Unit.cDirRalnevo + Ligne.Substring(0, 7) + ".req.bkp");
					}
				}
				docCtrl.WriteEndElement();
				docCtrl.WriteEndDocument();

				docCtrl.Flush();
				docCtrl.Close();
			}
			// Called even when the list was empty, so it receives the FICH_CTRL.xml path although
			// this call wrote no control file.
			tipi_global.Unit.ChargerLesFichTransmis(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", "XML Dnt");
		}
		public static void tipi_xml3() {}
	}
}
