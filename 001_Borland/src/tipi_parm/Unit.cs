/*
 * Its static constructor runs the class constructors of the Borland.Delphi.System and
 * Borland.Vcl.IniFiles units, then calls the empty tipi_parm.
 */
using Borland.Vcl.Classes;
using Borland.Vcl.IniFiles;
using Borland.Vcl.SysUtils;
using Borland.Delphi;

namespace tipi_parm
{
	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.IniFiles.Unit).TypeHandle);
			tipi_parm();
		}

		public static void tipi_parm()
		{
		}
	}
}
