using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Linq;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// For JobTests: settings of the workspace's Cyberramq.ini, a machine the server knows, a zip
	/// in the server's outbox, and the program running in this process pointed at a server.
	/// </summary>
	internal static class Jobs
	{
		public static string Aujourdhui { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

		/// <summary>Sets a setting, in place of its line when it has one.</summary>
		public static void Regler(Workspace w, string cle, string valeur)
		{
			var lignes = File.ReadAllLines(w.Ini).Where(l => !l.StartsWith(cle + "=")).ToList();
			lignes.Add(cle + "=" + valeur);
			File.WriteAllText(w.Ini, string.Join("\r\n", lignes) + "\r\n");
		}

		public static string Lire(Workspace w, string cle)
		{
			string ligne = File.ReadAllLines(w.Ini).FirstOrDefault(l => l.StartsWith(cle + "="));
			return ligne == null ? "" : ligne.Substring(cle.Length + 1).Trim();
		}

		/// <summary>
		/// Machine M900000001 with password "machine1", active on the server for the agency and
		/// set in the workspace with a password of today.
		/// </summary>
		public static void Machine(RalnevoServer s, Workspace w, string agence)
		{
			File.AppendAllText(Path.Combine(s.Data, "machines.txt"), "M900000001;" + agence + ";machine1;ACTIF\n");
			Regler(w, "IDMachine", "M900000001");
			Regler(w, "PWMachine", "machine1");
			Regler(w, "DateMotDePasse", Aujourdhui);
		}

		/// <summary>R0000001.ZIP holding R0000001.TXT, waiting in the server's outbox (releve or etat) of agency 61234.</summary>
		public static void Boite(RalnevoServer s, string boite, string texte)
		{
			string dossier = Path.Combine(s.Data, boite, "61234");
			Directory.CreateDirectory(dossier);
			using (var zip = ZipFile.Open(Path.Combine(dossier, "R0000001.ZIP"), ZipArchiveMode.Create))
			using (var entree = new StreamWriter(zip.CreateEntry("R0000001.TXT").Open()))
				entree.Write(texte);
		}

		/// <summary>
		/// The web references of the program read their addresses from the appSettings of the
		/// process. Mono keeps the configuration, once read, in memory: the addresses of the
		/// program's own configuration are laid there, at the given port of this machine.
		/// </summary>
		public static void ServeurEnProcessus(int port)
		{
			var bf = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
			ConfigurationManager.GetSection("appSettings");
			object systeme = typeof(ConfigurationManager).GetField("configSystem", bf).GetValue(null);
			var config = (Configuration)systeme.GetType().GetProperty("Configuration", bf).GetValue(systeme);
			string programme = typeof(tipi_principale.TFormPrincipale).Assembly.Location + ".config";
			foreach (XElement add in XDocument.Load(programme).Descendants("add"))
			{
				string cle = (string)add.Attribute("key");
				config.AppSettings.Settings.Remove(cle);
				config.AppSettings.Settings.Add(cle, ((string)add.Attribute("value")).Replace("localhost:8765", "localhost:" + port));
			}
		}

		/// <summary>A port of this machine where nothing listens.</summary>
		public static int PortLibre()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>
		/// Générer l'identifiant machine as the menu does it: the dialog, its Générer button, and
		/// OK on any message. Returns the messages seen.
		/// </summary>
		public static string[] GenererMachine()
		{
			using (var reponses = new DialogAnswerer("Générer", "OK"))
			using (var f = new tipi_generer_ID.TFormGenererId())
			{
				f.ShowDialog();
				return reponses.Seen.ToArray();
			}
		}
	}
}
