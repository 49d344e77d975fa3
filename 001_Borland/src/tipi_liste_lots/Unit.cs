/*
 * Checks that a lot's companion files exist in a given directory. AyantRamEtReq derives the
 * request file name from a RAM file name. AyantLotEtReq reads a request file's first line to find
 * the lot data file. Each returns false when the companion is missing or an error occurs. When the
 * companion is missing, the pair of names is added to StrFiles for the caller to show.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Classes;
using Borland.Vcl.ShellAPI;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Windows;
using tipi_global;
using tipi_ValiderRam;
using tipi_ValiderSal;

namespace tipi_liste_lots
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_ValiderRam.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_principale.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_ValiderSal.Unit).TypeHandle);
			tipi_liste_lots();
		}

		// Vérifie s'il exite bien le fichier Req en fonction de son RAM
		internal static bool AyantRamEtReq(string Dir, string leRam, ref string StrFiles)
		{
			bool AyantRamEtReq = false;
			string reqCorrespondant = "";
			try
			{
				// The first 8 characters of the RAM name plus req give the request name, so
				// ABC1234.ram becomes ABC1234.req. A name shorter than 8 characters throws and
				// reaches the catch, which returns false.
				reqCorrespondant = leRam.Substring(0, 8) + "req";
				if (System.IO.File.Exists(Dir + "\\" + reqCorrespondant))
					AyantRamEtReq = true;
				else
				{
					AyantRamEtReq = false;
					// StrFiles is only appended to here, so the caller's earlier entries are kept.
					// Each entry is the two names separated by four spaces and ended by a carriage
					// return.
					StrFiles = StrFiles + leRam + "    " + reqCorrespondant + "    " + "\r";
				} // end of else
			}
			catch (Exception ex)
			{
				Object E = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.System.Unit.exceptObject = E;
				MessageBox.Show(("Erreur... "), "Validation des fichiers à lister", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Borland.Delphi.System.Unit.exceptObject = null;
			}
			return AyantRamEtReq;
		} // end of AyantRamEtReq

		// Vérifie s'il exite bien le fichier .lot ou .DAT en fonction de son .Req
		internal static bool AyantLotEtReq(string Dir, string leReq, ref string StrFiles)
		{
			StreamReader f = default;
			bool AyantLotEtReq = false;
			// Unlike AyantRamEtReq, this method clears StrFiles first, so after the call it holds
			// at most this request's missing entry.
			StrFiles = "";
			string NomLotCorrespondant = "";
			try
			{
				f = new StreamReader(Dir + "\\" + leReq);
				NomLotCorrespondant = f.ReadLine();
				// Characters 22 to 29 of the first line name the lot file, which counts as present
				// either as written or with .dat appended.
				NomLotCorrespondant = NomLotCorrespondant.Substring(22, 8);
				if (System.IO.File.Exists(Dir + "\\" + NomLotCorrespondant) || System.IO.File.Exists(Dir + "\\" + NomLotCorrespondant + ".dat"))
					AyantLotEtReq = true;
				else
				{
					AyantLotEtReq = false;
					StrFiles = StrFiles + leReq + "    " + NomLotCorrespondant + "    " + "\r";
				} // end of else
				f.Close();
			}
			catch (Exception ex)
			{
				Object E = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.System.Unit.exceptObject = E;
				// The reader is also closed on the error path, because f.Close in the try is
				// skipped when an earlier line throws.
				if (f != null)
					f.Close();
				MessageBox.Show(("Erreur... "), "Validation des fichiers à lister", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Borland.Delphi.System.Unit.exceptObject = null;
			}
			return AyantLotEtReq;
		} // end of AyantLotEtReq
		public static void tipi_liste_lots()
		{
		}

	} // end of Unit

} // end of namespace tipi_liste_lots
