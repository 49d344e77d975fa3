// Stand-in for Borland Delphi for .NET runtime unit Borland.Vcl.Windows: only the members this program calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Borland.Vcl.Windows
{
	public struct _FILETIME
	{
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	/// <summary>
	/// The window-message calls of the Windows API. There is no Windows API here: the only windows
	/// are this program's own open forms, and their handles are the window handles.
	/// </summary>
	public partial class Unit
	{
		private const uint FirstRegisteredMessage = 0xC000;

		private static readonly Dictionary<string, uint> RegisteredMessages = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The handle of this program's open form of that class name and caption (null matches
		/// any), else 0.
		/// </summary>
		public static uint FindWindow(string ClassName, string WindowName)
		{
			Form Window = OpenForm(delegate(Form F)
			{
				return (ClassName == null || F.GetType().Name == ClassName) && (WindowName == null || F.Text == WindowName);
			});
			return Window == null ? 0 : HandleOf(Window);
		}

		/// <summary>
		/// Queues the message to the open form with that handle, which receives it in its window
		/// procedure; false when there is no such form.
		/// </summary>
		public static bool PostMessage(uint hWnd, uint Msg, int wParam, int lParam)
		{
			Form Window = OpenForm(delegate(Form F) { return HandleOf(F) == hWnd; });
			if (Window == null) return false;
			Message M = Message.Create(Window.Handle, unchecked((int)Msg), (IntPtr)wParam, (IntPtr)lParam);
			Window.BeginInvoke(new MethodInvoker(delegate { Window.WindowTarget.OnMessage(ref M); }));
			return true;
		}

		/// <summary>
		/// One message id per name (case-insensitive), given out from 0xC000 up.
		/// </summary>
		public static uint RegisterWindowMessage(string Name)
		{
			uint Id;
			if (!RegisteredMessages.TryGetValue(Name, out Id))
			{
				Id = FirstRegisteredMessage + (uint)RegisteredMessages.Count;
				RegisteredMessages.Add(Name, Id);
			}
			return Id;
		}

		private static Form OpenForm(Predicate<Form> Match)
		{
			foreach (Form F in Application.OpenForms)
				if (F.IsHandleCreated && Match(F)) return F;
			return null;
		}

		private static uint HandleOf(Form F)
		{
			return unchecked((uint)F.Handle.ToInt64());
		}
	}
}
