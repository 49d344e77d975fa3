using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// A working folder as a user has it: Cyberramq.ini, the RALNEVO folder with the billing
	/// software's exec folder beside it, and a copy of the built program whose configuration points
	/// the web references at the server of this test.
	/// </summary>
	public sealed class Workspace : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "cyberralnevo-" + Guid.NewGuid().ToString("N"));
		public string Ralnevo { get { return Path.Combine(Dir, "RALNEVO"); } }
		public string Ini { get { return Path.Combine(Dir, "Cyberramq.ini"); } }
		public string Exe { get { return Path.Combine(Dir, "bin", "CyberRalnevo.exe"); } }
		/// <summary>What the started program wrote to its standard error.</summary>
		public readonly System.Text.StringBuilder Errors = new System.Text.StringBuilder();

		/// <summary>Agency 61234 (physicians), TIP-I user ABC61234, password "secret".</summary>
		public Workspace(string extraIni = "")
		{
			Directory.CreateDirectory(Ralnevo);
			Directory.CreateDirectory(Path.Combine(Dir, "exec"));
			File.WriteAllText(Path.Combine(Dir, "exec", "mediram.exe"), "");
			File.WriteAllText(Ini, "[parametres]\r\nNoIntervenant=61234\r\nUser=ABC61234\r\nPassword=secret\r\n"
				+ "DirRalnevo=" + Ralnevo + "\r\nDirLog=" + Dir + "\r\n" + extraIni);
		}

		public string Path_(string name) { return Path.Combine(Dir, name); }

		public string Read(string name)
		{
			string p = Path.Combine(Dir, name);
			return File.Exists(p) ? File.ReadAllText(p, System.Text.Encoding.GetEncoding(1252)) : "";
		}

		/// <summary>
		/// Starts the program as its users start it, in this folder.
		/// </summary>
		public Process Start(RalnevoServer server, params string[] args)
		{
			if (!File.Exists(Exe)) CopyProgram(server);
			var psi = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", args))
			{
				WorkingDirectory = Dir, UseShellExecute = false,
				RedirectStandardOutput = true, RedirectStandardError = true
			};
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process p = Process.Start(psi);
			p.StandardOutput.ReadToEndAsync();
			p.ErrorDataReceived += (o, e) => { lock (Errors) Errors.AppendLine(e.Data); };
			p.BeginErrorReadLine();
			return p;
		}

		/// <summary>
		/// Runs the program and waits for it to end.
		/// </summary>
		public int Run(RalnevoServer server, params string[] args)
		{
			using (var p = Start(server, args))
			{
				if (!p.WaitForExit(90000)) { p.Kill(); throw new TimeoutException("CyberRalnevo " + string.Join(" ", args) + " did not end"); }
				return p.ExitCode;
			}
		}

		/// <summary>
		/// The test's own folder holds the built program, its configuration and its libraries.
		/// </summary>
		private void CopyProgram(RalnevoServer server)
		{
			string to = Path.GetDirectoryName(Exe);
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
				File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
			string config = File.ReadAllText(Exe + ".config");
			File.WriteAllText(Exe + ".config", config.Replace("localhost:8765", "localhost:" + (server == null ? 1 : server.Port)));
		}

		public void Dispose()
		{
			try { Directory.Delete(Dir, true); } catch (Exception) { }
		}
	}

	/// <summary>
	/// The replacement RALNEVO server, started for one test on a free port of this machine with
	/// its own data folder; the TIP-I account of the workspace is in its accounts file.
	/// </summary>
	public sealed class RalnevoServer : IDisposable
	{
		public readonly string Data = Path.Combine(Path.GetTempPath(), "ralnevo-data-" + Guid.NewGuid().ToString("N"));
		public readonly int Port;
		private readonly Process process;

		public RalnevoServer()
		{
			Directory.CreateDirectory(Data);
			File.WriteAllText(Path.Combine(Data, "comptes.txt"), "61234;ABC61234;secret\n");
			var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
			Port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalnevoServer.exe");
			var psi = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Data + "\" " + Port)
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			process = Process.Start(psi);
			process.StandardError.ReadToEndAsync();
			// The server says where it listens on its first line.
			process.StandardOutput.ReadLine();
			process.StandardOutput.ReadToEndAsync();
		}

		public string Read(string relative) { return File.ReadAllText(Path.Combine(Data, relative)); }

		public void Dispose()
		{
			try { process.Kill(); process.WaitForExit(5000); } catch (Exception) { }
			try { Directory.Delete(Data, true); } catch (Exception) { }
		}
	}

	/// <summary>
	/// For tests that run the program's forms in this process: the settings are read from the
	/// current folder, and every message box or dialog that pops up is answered by a button
	/// whose text is given, and its text kept in Seen.
	/// </summary>
	public sealed class DialogAnswerer : IDisposable
	{
		public readonly System.Collections.Generic.List<string> Seen = new System.Collections.Generic.List<string>();
		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
		private readonly System.Collections.Generic.HashSet<Form> known = new System.Collections.Generic.HashSet<Form>();

		public DialogAnswerer(params string[] buttons)
		{
			foreach (Form f in Application.OpenForms) known.Add(f);
			timer.Tick += delegate
			{
				foreach (Form f in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast()))
				{
					if (known.Contains(f) || !f.Visible) continue;
					Button b = Find(f, buttons);
					if (b == null) continue;
					Seen.Add(f.Text + ": " + Text(f));
					known.Add(f);
					b.PerformClick();
				}
			};
			timer.Start();
		}

		private static string Text(Control c)
		{
			// Mono's message box draws its text instead of holding it in a label.
			var field = c.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			string s = field != null ? field.GetValue(c) + " " : c is Form ? "" : c.Text + " ";
			foreach (Control child in c.Controls) s += Text(child);
			return s;
		}

		private static Button Find(Control c, string[] texts)
		{
			foreach (Control child in c.Controls)
			{
				if (child is Button && Array.Exists(texts, t => child.Text.Replace("&", "").Trim() == t)) return (Button)child;
				Button b = Find(child, texts);
				if (b != null) return b;
			}
			return null;
		}

		public void Dispose() { timer.Stop(); timer.Dispose(); }
	}

	internal static class FormCollectionExtensions
	{
		public static System.Collections.Generic.IEnumerable<Form> Cast(this FormCollection forms)
		{
			foreach (Form f in forms) yield return f;
		}
	}
}
