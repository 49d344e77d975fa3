/*
 * Registers a system-wide window message named FinCyberramq when the unit initializes. It posts
 * that message, with wParam 1 and lParam 0, to a top-level window found by class name: one method
 * targets TFormCyberBlastAttente, the other TFormCyberRalnevoAttente. Posting returns at once, and
 * nothing is sent when no such window exists.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.Windows.Forms;
using Borland.Delphi.System;
using Borland.Vcl.Windows;

namespace tipi_messageWindow
{
	using tipi_liste_lots;

	public class Unit
	{
		/// <summary>
		/// Registered message IDs fall in 0xC000 to 0xFFFF, so this 16-bit field holds them whole.
		/// </summary>
		public static System.UInt16 msgFinCyberramq;

		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
			tipi_messageWindow();
		}

		public static void SendMessageFinCyberramq()
		{
			int hWnd;
			
			hWnd = (int)Borland.Vcl.Windows.Unit.FindWindow("TFormCyberBlastAttente", null);
			if (hWnd != 0)
				Borland.Vcl.Windows.Unit.PostMessage(unchecked((uint)hWnd), msgFinCyberramq, 1, 0);
		}

		public static void SendMessageFinCyberramqServeur()
		{
			int hWnd;
			
			hWnd = (int)Borland.Vcl.Windows.Unit.FindWindow("TFormCyberRalnevoAttente", null);
			if (hWnd != 0)
				Borland.Vcl.Windows.Unit.PostMessage(unchecked((uint)hWnd), msgFinCyberramq, 1, 0);
		}

		public static void tipi_messageWindow()
		{
			msgFinCyberramq = unchecked((System.UInt16)Borland.Vcl.Windows.Unit.RegisterWindowMessage("FinCyberramq"));
		}
	}
}
