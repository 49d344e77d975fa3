/*
 * Declares the public flags AutoEpurer and ModeChange, which nothing here reads or writes. Its
 * static constructor runs the class constructors of the system, ini-file, SysUtils,
 * tipi_principale, tipi_global and tipi_parametres units before calling the empty tipi_epuration.
 */
using Borland.Vcl.SysUtils;

namespace tipi_epuration
{
	public class Unit
	{
		public static bool AutoEpurer;

		public static bool ModeChange;

		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.IniFiles.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_principale.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_parametres.Unit).TypeHandle);
			tipi_epuration();
		}

		public static void tipi_epuration()
		{
		}
	}
}
