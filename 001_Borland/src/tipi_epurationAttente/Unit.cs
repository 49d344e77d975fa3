/*
 * Its static constructor runs the Borland.Delphi.System unit's class constructor, then the empty
 * tipi_epurationAttente.
 */
using Borland.Delphi;

namespace tipi_epurationAttente
{
	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			tipi_epurationAttente();
		}

		public static void tipi_epurationAttente()
		{
		}
	}
}
