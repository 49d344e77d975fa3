/*
 * Holds the static state of the RAM validation unit: a flag, a run of per-field error counters,
 * and the Lot and Nam strings, all shared process-wide by any code that uses them. Its static
 * constructor first forces the class constructors of the library units and of the tipi_global,
 * tipi_charFR, tipi_liste_lots, tipi_constraintesRam, tipi_xml and tipi_ValiderSal units, then
 * runs its own empty initialization body.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.ShellAPI;
using tipi_global;
using tipi_charFR;
using tipi_liste_lots;
using tipi_constraintesRam;
using tipi_xml;
using tipi_ValiderSal;

namespace tipi_ValiderRam
{
	public class Unit
	{
		/// <summary>
		/// No field has an initializer, so the counters start at zero and both strings at null
		/// until some caller sets them.
		/// </summary>
		public static bool ErrCP;
		public static int nbLgnErr;
		public static string Lot;
		public static string Nam;
		public static int nbErrAttes;
		public static int nbErrNce;
		public static int nbErrEnrg;
		public static int nbErrAgence;
		public static int nbErrDisp;
		public static int nbErrCptAdm;
		public static int nbErrRefnt;
		public static int nbErrDiagn;
		public static int nbErrEtab;
		public static int nbErrAdmis;
		public static int nbErrSorti;
		public static int nbErrKm;
		public static int nbErrMntKm;
		public static int nbErrAccid;
		public static int nbErrTotDem;
		public static int nbErrNam;
		public static int nbErrCam;
		public static int nbErrExpirCam;
		public static int nbErrNaiss;
		public static int nbErrSexe;
		public static int nbErrCodeP;
		public static int nbErrDateA;
		public static int nbErrPlageHre;
		public static int nbErrCodeA;
		public static int nbErrRole;
		public static int nbErrUnite;
		public static int nbErrMod;
		public static int nbErrMntA;
		public static int nbErrAnMois;
		public static int nbErrJr;
		public static int nbErrCodeAV;
		public static int nbErrNbre;
		public static int nbErrMntV;
		public static int nbErrCS;

		static Unit()
		{
			// RunClassConstructor runs each listed type's static constructor at most once, in this
			// order. tipi_liste_lots also lists this unit, and the runtime does not re-enter a
			// constructor already running on the same thread, so one of the two can be seen before
			// its initialization body has run.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ShellAPI.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_charFR.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_liste_lots.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_constraintesRam.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_xml.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_ValiderSal.Unit).TypeHandle);
			tipi_ValiderRam();
		}

		public static void tipi_ValiderRam()
		{
		}

	} // end of Unit

} // end of namespace tipi_ValiderRam
