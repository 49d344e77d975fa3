/*
 * Validates a salary lot. ValiderSal reads the data file name from the salary file's first line,
 * opens that data file and checks its first line through SalValide, then NoterLesErreursDansLog
 * reports the outcome. The checks leave their results in static flags and in the nbErrSal counter.
 * InitierLesFlagsErreurs clears them and the log step reads them, so the three must run in that
 * order on the same line. ListeErrSal keeps the last report's lines, and FichierSal keeps the last
 * salary file name passed in.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using tipi_global;
using tipi_constraintesRam;

namespace tipi_ValiderSal
{
	public class Unit
	{
		/// <summary>
		/// There is one flag per kind of error. SalValide sets them, and they stay set until
		/// InitierLesFlagsErreurs clears them.
		/// </summary>
		public static bool _errSalVide;
		public static bool _errAgenceS;
		public static bool _errCongeProl;

		public static int nbErrSal;
		public static TStringList ListeErrSal;

		public static string FichierSal;

		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_constraintesRam.Unit).TypeHandle);
			tipi_ValiderSal();
		}

		public static bool ValiderSal(string leSal)
		{
			StreamReader s;
			string leDat;
			bool res = false;
			try
			{
				s = new StreamReader(tipi_global.Unit.ParmDirRalnevo + "\\" + leSal);
				leDat = s.ReadLine();
				TObjectHelper.Free(s);
				// Characters 22 to 29 of the first line give the data file name. An empty file or
				// a line shorter than 30 characters throws and ends in the catch below, so the
				// method returns false.
				leDat = leDat.Substring(22, 8);
				//// Salaire       //// Data
				FichierSal = leSal;
				string fichierData;
				// The name is tried as written and then with .dat appended, for example ABCD1234
				// and then ABCD1234.dat.
				if (System.IO.File.Exists(tipi_global.Unit.ParmDirRalnevo + "\\" + leDat))
					fichierData = tipi_global.Unit.ParmDirRalnevo + "\\" + leDat;
				else if (System.IO.File.Exists(tipi_global.Unit.ParmDirRalnevo + "\\" + leDat + ".dat"))
					fichierData = tipi_global.Unit.ParmDirRalnevo + "\\" + leDat + ".dat";
				else
				{
					tipi_global.Unit.ShowMessageErr("Impossible de valider le lot SAL, car le fichier Data est introuvable. ", "");
					Borland.Delphi.System.Unit.exceptObject = null;
					return res;
				} // end of if-else
				s = new StreamReader(fichierData);
				string part = s.ReadLine();
				TObjectHelper.Free(s);
				// Flags are reset just before checking because they are static and would otherwise
				// carry errors over from the previous lot.
				InitierLesFlagsErreurs();
				if (SalValide(part))
					res = true;
				// The log is written whether or not the line passed.
				NoterLesErreursDansLog(part);
			}
			catch (Exception ex)
			{
				// res becomes true only after SalValide passes. An exception thrown by the logging
				// step therefore still returns true, while one thrown earlier returns false.
				Object E = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.System.Unit.exceptObject = E;
				tipi_global.Unit.ShowMessageErr((("Une erreur est survenue lors de la validation d'un lot à salaire.")) + ("\r") + ("La validation est interrompue, il se peut que le lot contient des valeurs erronées !!"), "");
				Borland.Delphi.System.Unit.exceptObject = null;
			}
			return res;
		}

		// fin de ValiderSal
		public static bool SalValide(string LigneSal)
		{
			bool res = true;
			if (LigneSal == String.Empty)
			{
				res = false;
				nbErrSal++;
				_errSalVide = true;
			} // fin du then
			//// Contrôle de l'agence

			string Salag = LigneSal.Substring(0 + 4, 5);
			// The agency is in characters 4 to 8. It must match ParmNoIntervenant unless that
			// parameter is 16034. When it matches, or the parameter is 16034, the agency must also
			// pass EstUneAgence. At most one agency error is counted.
			if (Salag != tipi_global.Unit.ParmNoIntervenant && tipi_global.Unit.ParmNoIntervenant != "16034")
			{
				res = false;
				nbErrSal++;
				_errAgenceS = true;
			} // fin du then
			else
				if (!tipi_constraintesRam.Unit.EstUneAgence(Salag))
			{
				res = false;
				nbErrSal++;
				_errAgenceS = true;
			} // fin du else-if
			//// Contrôle du congé prolongé
			string congeProl = LigneSal.Substring(0 + 1100, 3);
			if (!EstUnCongeProlValide(congeProl))
			{
				if (LigneSal.Substring(0 + 1100, 3) != "000")
				{
					res = false;
					nbErrSal++;
					_errCongeProl = true;
				} // end of then
			}
			return res;
		} // fin de SalValide


		public static bool EstUnCongeProlValide(string CongeProl)
		{
			bool res = false;
			// Returns true only when PatternValide, called with 3 and 3, accepts the value and the
			// number is above 1, so 000 and 001 both give false.
			if (tipi_global.Unit.PatternValide(CongeProl, 3, 3))
				if (Convert.ToInt32(CongeProl)>1)
					res = true;
			return res;
		} // EstUnCongeProlValide


		public static void InitierLesFlagsErreurs()
		{
			_errSalVide = false;
			_errAgenceS = false;
			_errCongeProl = false;
			nbErrSal = 0;
		} // InitierLesFlagsErreurs


		public static void NoterLesErreursDansLog(string LigneSal)
		{
			// A new list replaces ListeErrSal on every call, so it holds only this line's report.
			ListeErrSal = new TStringList();
			//// traitement des erreurs CONTINUE
			int I;
			string Lot, att, Nam;
			{
				I = 0;
				// Lot is characters 9 to 15, att is 16 to 19 and Nam is 22 to 33 (0x10 is 16 and
				// 0x16 is 22).
				Lot = LigneSal.Substring(9, 7);
				att = LigneSal.Substring(0x10, 4);
				Nam = LigneSal.Substring(0x16, 12);
			}
			if (nbErrSal == 0)
			{
				tipi_global.Unit.LogValiderRam((Lot + " ") + (" *** Aucune erreur détectée ***"));
				ListeErrSal.Add((Lot + " ") + (" *** Aucune erreur détectée ***"));
			} // fin du begin
			else
			{
				// AfficherErr is called for every flag, set or not, and receives the flag value.
				// Only set flags add a line to the list.
				tipi_global.Unit.AfficherErr(_errSalVide, "ERR", Lot, 1, "Lot SAL vide");
				if (_errSalVide)
					ListeErrSal.Add((Lot) + ("  Err: Le lot à salaire est vide."));
				tipi_global.Unit.AfficherErr(_errAgenceS, "ERR", Lot, 1, "Agence");
				if (_errAgenceS)
					ListeErrSal.Add((((((Lot + " " + att + " " + Nam) + ("  Err: Agence erronée")) + (" (")) + (LigneSal.Substring(0 + 4, 5))) + (")")));
				tipi_global.Unit.AfficherErr(_errCongeProl, "ERR", Lot, 1, "Nbr Conge Prol");
				if (_errCongeProl)
					ListeErrSal.Add((((((Lot + " " + att + " " + Nam) + ("  Err: Jrs de congés prolongés hors limite")) + (" (")) + (LigneSal.Substring(0 + 1100, 3))) + (")")));
				int __forLimit6 = (-1) + ListeErrSal.Count;
				for (; I <= __forLimit6; I++)
				{
					// Each line is logged inside its own try, so a failure on one line is
					// swallowed and the remaining lines are still written.
					try
					{
						tipi_global.Unit.LogValiderRam(ListeErrSal.get_Strings(I).ToString());
					}
					catch (Exception ex)
					{
						Object E = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
						Borland.Delphi.System.Unit.exceptObject = E;
						Borland.Delphi.System.Unit.exceptObject = null;
					}
				} // end of for
			} // end of begin-block
		} // NoterLesErreursDansLog
		public static void tipi_ValiderSal()
		{
		}

	} // end of Unit

} // end of namespace tipi_ValiderSal
