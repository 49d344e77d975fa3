/*
 * Sits at the top of the program's unit graph: loading this class starts initialization of the
 * Borland runtime and VCL units and of every tipi_* unit listed, from tipi_epurationAttente
 * through tipi_messageWindow. It holds no data and no logic of its own. The calls in the static
 * constructor set the order in which those units first initialize, except where a unit has already
 * been initialized through another unit's constructor.
 */
using Borland.Delphi;
using Borland.Vcl;
using System.Windows.Forms;
using Borland.Delphi.System;

namespace tipi_principale
{
	using tipi_attente;
	using tipi_parametres;
	using tipi_epuration;

	public class Unit
	{
		/// <summary>
		/// Each RunClassConstructor call runs that type's static constructor only if it has not run
		/// yet. A unit listed later can therefore rely on earlier ones being ready, while a unit
		/// whose own constructor pulls in others may initialize them first. Moving or dropping a
		/// line can change when shared global state gets set up.
		/// </summary>
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Dialogs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_epurationAttente.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_parametres.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_soap.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_activer_mdp.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_registre.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_liste_lots.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_attente.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_generer_ID.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_fichiers.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_Password.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_ValiderRam.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_epuration.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_connexion.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_xml3.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_fichTransmis.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_LotTransmis.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_messageWindow.Unit).TypeHandle);
			tipi_principale();
		}

		/// <summary>
		/// Own initialization step, called last from the static constructor; its body is empty.
		/// </summary>
		public static void tipi_principale() {}
	}
}
