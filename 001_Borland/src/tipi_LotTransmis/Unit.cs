/*
 * Forces the Borland.Delphi.System unit to initialize, then runs this unit's own initialization
 * method, which does nothing.
 */
using Borland.Delphi;
using Borland.Vcl;
using System.Windows.Forms;
using Borland.Delphi.System;

namespace tipi_LotTransmis
{
	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			tipi_LotTransmis();
		}

		public static void tipi_LotTransmis() {}
	}
}
