/*
 * Turns lists of batch files in the cDirRalnevo directory into XML, zips the result and removes
 * the XML files afterwards, and checks beforehand that batches have their companion request files.
 * ZipperXML is the entry point for sending. It picks one of three converters from a client code.
 * Each converter stores an input name in a tipi_xml* unit, has that unit build the XML, renames
 * the source to .bkp and finally asks for a control file, which also yields the prefix used in the
 * zip name. DetecterReqVacEtSalManquant runs the missing-file checks, using VerifierFichier for
 * the X, H and S file families.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Delphi.System;

namespace tipi_fichiers
{
	using tipi_xml;
	using tipi_global;
	using tipi_xml2;
	using tipi_xml3;

	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_xml.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_xml2.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_xml3.Unit).TypeHandle);
			tipi_fichiers();
		}

		/// <summary>
		/// Counts the *.xml files directly in Dir; a null array from GetFiles is treated as zero.
		/// </summary>
		internal static int CompterFichXml(System.IO.DirectoryInfo Dir)
		{
			int _result;
			
			System.IO.FileInfo[] Fichiers;
			
			
			Fichiers = Dir.GetFiles("*.xml");
			_result = Fichiers != null ? Fichiers.Length : 0;
			
			return _result;
		}

		/// <summary>
		/// For each name, tipi_xml.Unit.fInput must be set before CreerXML runs, because CreerXML
		/// takes its input from that shared field. The source is then renamed with a .bkp suffix in
		/// cDirRalnevo. The control file is built once after the loop and fills PreAttes; an empty
		/// list still reaches CreerFichCtrl.
		/// </summary>
		internal static void ConvertirRam(ref string PreAttes, ref Borland.Vcl.Classes.TStringList ListeRam)
		{
			int i, upb;
			
			
			upb = ListeRam.Count - 1;
			
			for (i = 0; i <= upb; i++)
			{
				tipi_xml.Unit.fInput = ListeRam.get_Strings(i);
				
				tipi_xml.Unit.CreerXML();
				
				System.IO.File.Move( tipi_global.Unit.cDirRalnevo + tipi_xml.Unit.fInput, tipi_global.Unit.cDirRalnevo + tipi_xml.Unit.fInput + ".bkp");
			}
			tipi_xml.Unit.CreerFichCtrl(ref PreAttes, ref ListeRam);
		}

		/// <summary>
		/// Same sequence as ConvertirRam, but through tipi_xml3. CreerXML there catches and reports
		/// its own errors and returns normally, so the .bkp rename happens even when the XML could
		/// not be written.
		/// </summary>
		internal static void ConvertirDnt(ref string PreAttes, ref Borland.Vcl.Classes.TStringList ListeDnt)
		{
			int i, upb;
			
			
			upb = ListeDnt.Count - 1;
			
			for (i = 0; i <= upb; i++)
			{
				tipi_xml3.Unit.fInput = ListeDnt.get_Strings(i);
				
				tipi_xml3.Unit.CreerXML();
				
				System.IO.File.Move( tipi_global.Unit.cDirRalnevo + tipi_xml3.Unit.fInput, tipi_global.Unit.cDirRalnevo + tipi_xml3.Unit.fInput + ".bkp");
			}
			tipi_xml3.Unit.CreerFichCtrl(ref PreAttes, ref ListeDnt);
		}

		/// <summary>
		/// After ValiderLesFichierHXS the list holds the text of the kept batch files rather than
		/// their names. Each index goes to tipi_xml2.CreerXml, and the rename uses
		/// tipi_xml2.Unit.nomFich as that call left it. TmpStrL is shared by every CreerXml call
		/// and by CreerFichCtrl, then freed.
		/// </summary>
		internal static void ConvertirVacSal(ref string preAttes, char progClient, ref Borland.Vcl.Classes.TStringList ListeLotsVacSal)
		{
			int i, upb;
			Borland.Vcl.Classes.TStringList TmpStrL;

			ValiderLesFichierHXS(ref ListeLotsVacSal);

			TmpStrL = new Borland.Vcl.Classes.TStringList();

			upb = ListeLotsVacSal.Count - 1;

			for (i = 0; i <= upb; i++)
			{
				tipi_xml2.Unit.CreerXml(ListeLotsVacSal, i, ref TmpStrL);
				System.IO.File.Move(tipi_global.Unit.cDirRalnevo + tipi_xml2.Unit.nomFich, tipi_global.Unit.cDirRalnevo + tipi_xml2.Unit.nomFich + ".bkp");
			}
			tipi_xml2.Unit.CreerFichCtrl(ref preAttes, ListeLotsVacSal, ref TmpStrL);

			TmpStrL.Free();
		}

		/// <summary>
		/// The count is taken once and the listing is read again on each pass, so index 0 names a
		/// file not yet deleted. Any failure stops the loop, shows the message and returns false;
		/// files already deleted stay deleted.
		/// </summary>
		internal static bool SupprimerFichXml()
		{
			bool _result;
			
			int i, NbrCor;
			
			System.IO.DirectoryInfo DirRalnevo;
			
			
			try
			{
				DirRalnevo = new System.IO.DirectoryInfo( tipi_global.Unit.cDirRalnevo);
				NbrCor = CompterFichXml(DirRalnevo);
				
				for (i = 1; i <= NbrCor; i++)
				{
					System.IO.File.Delete( tipi_global.Unit.cDirRalnevo + DirRalnevo.GetFiles("*.xml")[0].Name);
				}
				Borland.Delphi.System.TObjectHelper.Free(DirRalnevo);
				
				_result = true;
			}
			catch (System.Exception E)
			{
				_result = false;
				
				MessageBox.Show(E.Message);
			}
			return _result;
		}

		/// <summary>
		/// Returns true when conversion, zipping and cleanup finish without an exception; any
		/// exception is shown in a message box and gives false. Client code 'M' goes to
		/// ConvertirRam, 'D' to ConvertirDnt and any other value to ConvertirVacSal.
		/// </summary>
		public static bool ZipperXML(ref string FileZipToSend, ref char progClient, ref Borland.Vcl.Classes.TStringList MaStringList)
		{
			LanriNix.XceedZipClass Zip;

			bool _result;

			string preAttes = "";

			try
			{

				Zip = new LanriNix.XceedZipClass();
				Zip.License("<XCEED_ZIP_LICENSE_KEY>");
				Zip.PreservePaths = false;

				if (progClient == 'M')
					ConvertirRam(ref preAttes, ref MaStringList);
				else
					if (progClient == 'D')
						ConvertirDnt(ref preAttes, ref MaStringList);
					else
						ConvertirVacSal(ref preAttes, progClient, ref MaStringList);

				// preAttes is filled by the control-file step; tipi_xml3 leaves it empty for an
				// empty list. When it is empty, no zip is made and FileZipToSend keeps its
				// incoming value. Otherwise every *.xml in cDirRalnevo, FICH_CTRL.xml included,
				// goes into E<prefix>.zip, so prefix 1234567 gives E1234567.zip.
				if ((preAttes).CompareTo("") != 0)
				{
					Zip.AddFilesToProcess(tipi_global.Unit.cDirRalnevo + "*.xml");
					Zip.ZipFilename = tipi_global.Unit.cDirRalnevo.ToString() + "E" + preAttes + ".zip";
					Zip.Zip();
					FileZipToSend = Zip.ZipFilename;
				}

				Borland.Delphi.System.TObjectHelper.Free(Zip);
				Zip = null;

				// The XML files are removed whether or not a zip was made, and the deletion's
				// result does not change the return value.
				SupprimerFichXml();					
				
				_result = true;
			}
			catch (System.Exception E)
			{
				_result = false;

				MessageBox.Show(E.Message);
			}
			return _result;
		}

		/// <summary>
		/// Keeps only batch files whose text names an existing file: characters 22 to 29 are looked
		/// up in cDirRalnevo, bare or with .dat. Each kept file is renamed to .bkp, and its full
		/// text, not its name, goes into the new list. Text shorter than 30 characters makes
		/// Substring throw, and the caller's list is then left unreplaced.
		/// </summary>
		public static void ValiderLesFichierHXS(ref Borland.Vcl.Classes.TStringList ListeDesLotsVacEtSal)
		{
			Borland.Vcl.Classes.TStringList NoesAttesHxs;
			Borland.Vcl.Classes.TStringList TmpLstLotVacSal;
			int i, upb;
			TmpLstLotVacSal = new Borland.Vcl.Classes.TStringList();

			NoesAttesHxs = new Borland.Vcl.Classes.TStringList();

			upb = ListeDesLotsVacEtSal.Count - 1;

			for (i = 0; i <= upb; i++)
			{
				NoesAttesHxs.LoadFromFile(tipi_global.Unit.cDirRalnevo + ListeDesLotsVacEtSal.get_Strings(i));

				if (System.IO.File.Exists(tipi_global.Unit.cDirRalnevo + NoesAttesHxs.Text.Substring(22, 8)) || System.IO.File.Exists(tipi_global.Unit.cDirRalnevo + NoesAttesHxs.Text.Substring(22, 8) + ".dat"))
				{
					TmpLstLotVacSal.Add(NoesAttesHxs.Text);
					
					System.IO.File.Move(tipi_global.Unit.cDirRalnevo + ListeDesLotsVacEtSal.get_Strings(i), tipi_global.Unit.cDirRalnevo + ListeDesLotsVacEtSal.get_Strings(i) + ".bkp");
				}
			}

			// The caller's list is handed the kept batches, so it is not freed here.
			ListeDesLotsVacEtSal = TmpLstLotVacSal;

			NoesAttesHxs.Free();
		}

		/// <summary>
		/// Reads the first line of each of the first max files matching mask in ParmDirRalnevo.
		/// Characters 9 to 15 of that line, plus .sal when mask is exactly "S*" and .vac otherwise,
		/// must name a file in the same directory. Each missing pair is appended as file name, four
		/// spaces, expected name and a carriage return, and makes the result true. An error on one
		/// index shows a generic message and the loop continues.
		/// </summary>
		internal static bool VerifierFichier(string mask, int max, ref string filesContainer)
		{
			System.IO.StreamReader reqReader = null;
			int i, upb;
			System.IO.DirectoryInfo DirRalnevo;
			bool _result;
			
			_result = false;
			
			DirRalnevo = new System.IO.DirectoryInfo( tipi_global.Unit.ParmDirRalnevo);
			filesContainer = "";
			
			upb = max - 1;
			
			for (i = 0; i <= upb; i++)
			{
				try
				{
					reqReader = new System.IO.StreamReader( tipi_global.Unit.ParmDirRalnevo + "\\" + DirRalnevo.GetFiles(mask)[i].Name);
					
					string searchedFile;
					
					if ((mask).CompareTo("S*") == 0)
						searchedFile = reqReader.ReadLine().Substring(9, 7) + ".sal";
					else
						searchedFile = reqReader.ReadLine().Substring(9, 7) + ".vac";
					
					if (!System.IO.File.Exists( tipi_global.Unit.ParmDirRalnevo + "\\" + searchedFile))
					{
						filesContainer = filesContainer + DirRalnevo.GetFiles(mask)[i].Name + "    " + searchedFile + "\r";
						_result = true;
					}
					reqReader.Close();
					Borland.Delphi.System.TObjectHelper.Free(reqReader);
				}
				catch (System.Exception E)
				{
					if (reqReader != null) reqReader.Close();
					Borland.Delphi.System.TObjectHelper.Free(reqReader);
					
					MessageBox.Show("Exception :  VerifierFichier ");
				}
			}
			Borland.Delphi.System.TObjectHelper.Free(DirRalnevo);
			
			return _result;
		}

		/// <summary>
		/// True means either a gap was reported or the checks hit an exception. The REQ check runs
		/// only when ParmCbAlacte or ParmRbDent is set. For an entry whose first eight characters
		/// are ABCDEFG., it looks for ABCDEFG.req in ParmDirRalnevo. The X, H and S counts come
		/// from cDirRalnevo and tell VerifierFichier how many files to inspect.
		/// </summary>
		public static bool DetecterReqVacEtSalManquant(string pathDir, Borland.Vcl.Classes.TStringList ListePourValider)
		{
			System.IO.DirectoryInfo DirRalnevo;
			int i, upb, NbrCor;
			bool _result;
			System.IO.FileInfo[] Fichiers;
			
			string ReqManquant = "", FileContainers = "";
			
			_result = false;
			
			try
			{
				DirRalnevo = new System.IO.DirectoryInfo( tipi_global.Unit.cDirRalnevo);
				
				if (tipi_global.Unit.ParmCbAlacte || tipi_global.Unit.ParmRbDent)
				{
					NbrCor = ListePourValider.Count;
					
					for (i = 0; i <= NbrCor - 1; i++)
					{
						if (!System.IO.File.Exists( tipi_global.Unit.ParmDirRalnevo + "\\" + ListePourValider.get_Strings(i).Substring(0, 8) + "req"))
							ReqManquant = ReqManquant + ListePourValider.get_Strings(i) + "\r";
					}
					
					if ((ReqManquant).CompareTo("") != 0)
					{
						tipi_global.Unit.ShowMessageErr( "Pour ce(s) RAM(s), il manque le(s) fichier(s) REQ(s) :  \r\r" + ReqManquant + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier REQ manquant");
						_result = true;
					}
				}
				Fichiers = DirRalnevo.GetFiles("X*");
				
				NbrCor = Fichiers != null ? Fichiers.Length : 0;
				
				if (NbrCor > 0)
					if (VerifierFichier("X*", NbrCor, ref FileContainers)) {
					tipi_global.Unit.ShowMessageErr( "Pour les fichiers de type X, il manque leur fichier de requête :  \r\r" + FileContainers + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier VAC manquant");
					
					_result = true;
				}
				Fichiers = DirRalnevo.GetFiles("H*");
				
				
				NbrCor = Fichiers != null ? Fichiers.Length : 0;
				
				if (NbrCor > 0)
					if (VerifierFichier("H*", NbrCor, ref FileContainers)) {
					tipi_global.Unit.ShowMessageErr( "Pour les fichiers de type H, il manque leur fichier de requête :  \r\r" + FileContainers + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier VAC manquant");
					
					_result = true;
				}
				Fichiers = DirRalnevo.GetFiles("S*");
				
				
				NbrCor = Fichiers != null ? Fichiers.Length : 0;
				
				if (NbrCor > 0)
					if (VerifierFichier("S*", NbrCor, ref FileContainers)) {
					tipi_global.Unit.ShowMessageErr( "Pour les fichiers de type S, il manque le fichier de requête :  \r\r" + FileContainers + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier SAL manquant");
					
					_result = true;
				}
				Borland.Delphi.System.TObjectHelper.Free(DirRalnevo);
				
			}
			catch (System.Exception E)
			{
				// An exception here shows nothing and is reported as a detected gap.
				_result = true;
			}
			return _result;
		}

		public static void tipi_fichiers() {}
	}
}
