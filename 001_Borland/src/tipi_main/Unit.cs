/*
 * Forces the Delphi system unit and tipi_parm to initialize through their class constructors, then
 * runs its own empty initialization body; it has no other state or logic.
 */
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
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Windows;
using Microsoft.Web.Services;
using tipi_parm;

namespace tipi_main
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(tipi_parm.Unit).TypeHandle);
			tipi_main();
		}

		public static void tipi_main()
		{
		}

	} // end of Unit

} // end of namespace tipi_main
