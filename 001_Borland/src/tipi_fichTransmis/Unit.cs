/*
 * Initializes Borland.Delphi.System and then tipi_global through their static constructors, then
 * calls its own empty initialization method; no other state or logic lives here.
 */
using Borland.Delphi;
using Borland.Vcl;
using System.Windows.Forms;
using Borland.Delphi.System;

namespace tipi_fichTransmis
{
	using tipi_global;
	
	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			tipi_fichTransmis();
		}

		public static void tipi_fichTransmis() {}
	}
}
