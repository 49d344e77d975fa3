/*
 * Forces the Borland.Delphi.System and tipi_global units to initialize, in that order, before
 * running its own initialization method, whose body is empty.
 */
using Borland.Delphi;
using Borland.Vcl;
using System.Windows.Forms;
using Borland.Delphi.System;

namespace tipi_Password
{
	using tipi_global;

	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			tipi_Password();
		}

		public static void tipi_Password() {}
	}
}
