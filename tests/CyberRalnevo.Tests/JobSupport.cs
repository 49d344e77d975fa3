using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// For JobTests: settings of the workspace's Cyberramq.ini, a machine the server knows and a
	/// zip in the server's outbox.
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
		/// Machine M900000001 with password "machine1", active on the server (if any) for the
		/// agency and set in the workspace with a password of today.
		/// </summary>
		public static void Machine(RalnevoServer s, Workspace w, string agence)
		{
			if (s != null)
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
	}
}
