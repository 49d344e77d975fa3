using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// The program started as its user starts it, in a process of its own on this test's display,
	/// its windows reached through xdotool as a user reaches them with the keyboard.
	/// </summary>
	public sealed class Desktop : IDisposable
	{
		private readonly Process process;
		private readonly Workspace workspace;

		public Desktop(Workspace w, RalnevoServer server, params string[] args)
		{
			workspace = w;
			process = w.Start(server, args);
		}

		/// <summary>
		/// Mono 6.8 declares XSetLocaleModifiers' char* result as a bool: on 64 bits now and then a
		/// start reads it as false, says "Could not set X locale modifiers" on its standard error as
		/// its display opens, and goes without input method, where Escape gives no KeyPress. Forms
		/// that close on Escape's KeyPress are then closed another way.
		/// </summary>
		public bool WithoutInputMethod
		{
			get { lock (workspace.Errors) return workspace.Errors.ToString().Contains("Could not set X locale modifiers"); }
		}

		/// <summary>
		/// Waits for a shown window whose title matches, then sends it a key that closes it, again
		/// while it stays (a key sent while the window is not yet listening is lost).
		/// </summary>
		public void Key(string title, string key)
		{
			string id = Shown(title, "", 60);
			if (id == "") throw new TimeoutException("no window \"" + title + "\"" + (process.HasExited ? ": the program ended" : ""));
			string shown = id;
			for (int i = 0; i < 3 && shown == id; i++)
			{
				Xdotool(10, "key --window " + id + " " + key);
				shown = Shown(title, id, 10);
			}
		}

		/// <summary>
		/// The first shown window whose title matches, polled every half second until it differs
		/// from the one given or the program ends (xdotool's --sync gives up when a window closes
		/// during its search).
		/// </summary>
		private string Shown(string title, string other, int tries)
		{
			string id = other;
			for (int i = 0; i < tries && id == other && !process.HasExited; i++, Thread.Sleep(500))
				id = Xdotool(10, "search --onlyvisible --name \"" + title + "\"").Split('\n')[0].Trim();
			return process.HasExited ? "" : id;
		}

		public bool Ended() { return process.WaitForExit(60000); }

		private static string Xdotool(int seconds, string args)
		{
			var psi = new ProcessStartInfo("timeout", seconds + " xdotool " + args)
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (var p = Process.Start(psi))
			{
				p.StandardError.ReadToEndAsync();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		/// <summary>
		/// In this process: does what a user does in the form titled so, once it shows (also in a
		/// modal dialog's own message loop), the act ending with the dialog closed.
		/// </summary>
		public static IDisposable WhenShown(string title, Action<Form> act)
		{
			var timer = new System.Windows.Forms.Timer { Interval = 200 };
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Visible && f.Text == title)
					{
						timer.Stop();
						act(f);
						// A dialog left waiting would hold its test forever: it ends as Abort, which no test expects.
						if (f.Modal && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Abort;
						return;
					}
			};
			timer.Start();
			return timer;
		}

		public static T Control<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static void Click(Form form, string button)
		{
			Control<Button>(form, button).PerformClick();
		}

		public void Dispose()
		{
			try { if (!process.HasExited) process.Kill(); } catch (Exception) { }
			process.Dispose();
		}
	}
}
