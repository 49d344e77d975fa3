// The operations of the RALNEVO server stand-in (see Program.cs) and the data folder they keep their state in.
// Every file is text, one record a line, fields separated by ';':
//   comptes.txt     agency;user;password              TIP-I accounts, written by hand
//   machines.txt    machine id;agency;password;state   ATTENTE until confirmed, then ACTIF; a replaced password ANNULE
//   echanges.txt    exchange number;service;agency
//   accuses.txt     receipt;service;agency;exchange number;file name;state   ATTENTE until confirmed, then CONFIRME
//   recus/<agency>/<exchange number>/<file>   batches received by DestinataireDP
//   releve/<agency>/*.zip, etat/<agency>/*.zip  outboxes of DestinataireFichierErreur and DestinataireEtatCompte,
//                                              oldest first; a confirmed file moves to the livres/ folder beside it
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Web.Services.Dime;

namespace RalnevoServer
{
	public class Services
	{
		private const string Comptes = "comptes.txt";
		private const string Machines = "machines.txt";
		private const string Echanges = "echanges.txt";
		private const string Accuses = "accuses.txt";
		private const string EnAttente = "ATTENTE";
		private const string CaracteresMotDePasse = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";

		public readonly string Dossier;

		public Services(string Dossier)
		{
			this.Dossier = Path.GetFullPath(Dossier);
			Directory.CreateDirectory(this.Dossier);
			if (!File.Exists(Path.Combine(this.Dossier, Comptes)))
				Console.WriteLine("Aucun compte TIP-I: écrire {0}, une ligne agence;usager;mot de passe par compte.", Path.Combine(this.Dossier, Comptes));
		}

		/// <summary>
		/// Runs the call and fills its outgoing parameters; returns what to log, or null for an
		/// operation this service does not have.
		/// </summary>
		public string Traiter(Appel A)
		{
			switch (A.Service + "." + A.Operation)
			{
				case "GenererIdMachine.GenererIDMachine": return GenererIDMachine(A);
				case "GenererIdMachine.ConfirmerGenerationIDMachine": return ConfirmerGenerationIDMachine(A);
				case "ActiverIdMachine.ActiverIDMachine": return ActiverIDMachine(A);
				case "ActiverIdMachine.ConfirmerActivationIdMachine": return ConfirmerActivationIdMachine(A);
				case "DestinataireDP.InitierEnvoi": return InitierEnvoi(A);
				case "DestinataireDP.EnvoyerLotFichier": return EnvoyerLotFichier(A);
				case "DestinataireDP.CorrellerEnvoyer": return Correller(A, null);
				case "DestinataireFichierErreur.DemanderLot": return DemanderLot(A, "releve");
				case "DestinataireFichierErreur.CorrellerDemander": return Correller(A, "releve");
				case "DestinataireEtatCompte.DemanderLot": return DemanderLot(A, "etat");
				case "DestinataireEtatCompte.CorrellerDemander": return Correller(A, "etat");
			}
			return null;
		}

		/// <summary>
		/// True when the Basic credentials name an active machine of the agency with its current
		/// password.
		/// </summary>
		public bool MachineValide(string Authorization, string Agence)
		{
			if (!Authorization.StartsWith("Basic "))
				return false;
			string[] Paire = Encoding.UTF8.GetString(Convert.FromBase64String(Authorization.Substring(6))).Split(new char[] { ':' }, 2);
			return Paire.Length == 2 && Trouver(Lire(Machines), Paire[0], Agence, Paire[1], "ACTIF") >= 0;
		}

		private string GenererIDMachine(Appel A)
		{
			string IdMachine = "", MotDePasse = "", Err = "";
			if (Trouver(Lire(Comptes), A.Agence, A.Entree("_strIDUtilisateur"), A.Entree("_strMotDePasse")) < 0)
				Err = Erreur("Usager ou mot de passe TIP-I invalide pour cet intervenant.", "1001", "");
			else
			{
				do
					IdMachine = "M" + Aleatoire("0123456789", 9);
				while (Trouver(Lire(Machines), IdMachine) >= 0);
				MotDePasse = Aleatoire(CaracteresMotDePasse, 12);
				Ajouter(Machines, IdMachine, A.Agence, MotDePasse, EnAttente);
			}
			A.Sortie("_CodeErreur", Err);
			A.Sortie("_strIDMachine", IdMachine);
			A.Sortie("_strMotDePasseMachine", MotDePasse);
			return Err != "" ? Err : "identifiant machine " + IdMachine + " généré";
		}

		/// <summary>
		/// The client sends back the machine id and password just generated, in the parameters
		/// named for the user id and password.
		/// </summary>
		private string ConfirmerGenerationIDMachine(Appel A)
		{
			List<string[]> Lignes = Lire(Machines);
			int i = Trouver(Lignes, A.Entree("_strIDUtilisateur"), A.Agence, A.Entree("_strMotDePasse"), EnAttente);
			string Err = "";
			if (i < 0)
				Err = Erreur("Identifiant machine inconnu ou déjà confirmé.", "1002", "");
			else
			{
				Lignes[i][3] = "ACTIF";
				Ecrire(Machines, Lignes);
			}
			A.Sortie("_CodeErreur", Err);
			return Err != "" ? Err : "identifiant machine " + Lignes[i][0] + " confirmé";
		}

		private string ActiverIDMachine(Appel A)
		{
			string MotDePasse = "", Err = "";
			if (Trouver(Lire(Machines), A.Entree("_strIDMachine"), A.Agence, A.Entree("_strAncienMotDePasse"), "ACTIF") < 0)
				Err = Erreur("Identifiant machine ou mot de passe machine invalide.", "1003", "");
			else
			{
				MotDePasse = Aleatoire(CaracteresMotDePasse, 12);
				Ajouter(Machines, A.Entree("_strIDMachine"), A.Agence, MotDePasse, EnAttente);
			}
			A.Sortie("_CodeErreur", Err);
			A.Sortie("_strMotDePasseMachine", MotDePasse);
			return Err != "" ? Err : "nouveau mot de passe en attente pour " + A.Entree("_strIDMachine");
		}

		/// <summary>
		/// The new password becomes the machine's current one, the old one is void.
		/// </summary>
		private string ConfirmerActivationIdMachine(Appel A)
		{
			List<string[]> Lignes = Lire(Machines);
			int Ancien = Trouver(Lignes, A.Entree("_strIDMachine"), A.Agence, A.Entree("_strAncienMotDePasse"), "ACTIF");
			int Nouveau = Trouver(Lignes, A.Entree("_strIDMachine"), A.Agence, A.Entree("_strMotDePasseMachine"), EnAttente);
			string Err = "";
			if (Ancien < 0 || Nouveau < 0)
				Err = Erreur("Aucune activation en attente pour cet identifiant machine et ces mots de passe.", "1004", "");
			else
			{
				Lignes[Ancien][3] = "ANNULE";
				Lignes[Nouveau][3] = "ACTIF";
				Ecrire(Machines, Lignes);
			}
			A.Sortie("_CodeErreur", Err);
			return Err != "" ? Err : "mot de passe de " + A.Entree("_strIDMachine") + " activé";
		}

		private string InitierEnvoi(Appel A)
		{
			A.Entete["NoEchgFich"] = NouvelEchange(A);
			A.Sortie("_strErreur", "");
			return "échange " + A.Entete["NoEchgFich"] + " ouvert";
		}

		/// <summary>
		/// Stores the attached batch under recus/agency/exchange and issues a receipt awaiting
		/// CorrellerEnvoyer.
		/// </summary>
		private string EnvoyerLotFichier(Appel A)
		{
			string Nom = A.Entree("_strNomFich"), Echange = A.Entete["NoEchgFich"], Accuse = "", Err = "";
			if (Trouver(Lire(Echanges), Echange, A.Service, A.Agence) < 0)
				Err = Erreur("Échange de fichier inconnu: " + Echange, "2001", Nom);
			else if (A.Joints.Count == 0)
				Err = Erreur("Aucun fichier joint à l'envoi.", "2002", Nom);
			else if (Nom == "" || Nom == "." || Nom == ".." || Path.GetFileName(Nom) != Nom || Nom.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				Err = Erreur("Nom de fichier invalide.", "2003", Nom);
			else
			{
				string Dossier = Path.Combine(this.Dossier, "recus", A.Agence, Echange);
				Directory.CreateDirectory(Dossier);
				using (FileStream Fichier = File.Create(Path.Combine(Dossier, Nom)))
					A.Joints[0].Stream.CopyTo(Fichier);
				Accuse = NouvelAccuse(A, Echange, Nom);
			}
			A.Sortie("_strAccRecep", Accuse);
			A.Sortie("_strErreur", Err);
			return Err != "" ? Err : Nom + " reçu, accusé " + Accuse;
		}

		/// <summary>
		/// Attaches the oldest zip of the agency's outbox, with a receipt awaiting
		/// CorrellerDemander; with none waiting, no attachment and no file name.
		/// </summary>
		private string DemanderLot(Appel A, string Boite)
		{
			string Echange = NouvelEchange(A), Accuse = "";
			A.Entete["NoEchgFich"] = Echange;
			string Dossier = Path.Combine(this.Dossier, Boite, A.Agence);
			FileInfo Plus = null;
			if (Directory.Exists(Dossier))
				foreach (FileInfo Fichier in new DirectoryInfo(Dossier).GetFiles())
					if (Fichier.Extension.ToUpperInvariant() == ".ZIP" && (Plus == null || Fichier.LastWriteTimeUtc < Plus.LastWriteTimeUtc))
						Plus = Fichier;
			if (Plus != null)
			{
				A.Joint = new DimeAttachment("application/zip", TypeFormatEnum.MediaType, Plus.FullName);
				Accuse = NouvelAccuse(A, Echange, Plus.Name);
			}
			A.Sortie("_strNomFich", Plus != null ? Plus.Name : "");
			A.Sortie("_strAccRecep", Accuse);
			A.Sortie("_strErreur", "");
			return Plus != null ? Plus.Name + " envoyé, accusé " + Accuse : "rien à envoyer dans " + Dossier;
		}

		/// <summary>
		/// Confirms a receipt of this service and agency. For a download (Boite not null) the
		/// delivered file moves to the livres folder of the outbox, so it is not sent again.
		/// </summary>
		private string Correller(Appel A, string Boite)
		{
			List<string[]> Lignes = Lire(Accuses);
			int i = Trouver(Lignes, A.Entree("_strNoAccRecep"), A.Service, A.Agence);
			string Err = "";
			if (i < 0 || Lignes[i][5] != EnAttente)
				Err = Erreur("Accusé de réception inconnu ou déjà confirmé: " + A.Entree("_strNoAccRecep"), "2004", i < 0 ? "" : Lignes[i][4]);
			else
			{
				if (Boite != null)
				{
					string Fichier = Path.Combine(this.Dossier, Boite, A.Agence, Lignes[i][4]);
					string Livre = Path.Combine(this.Dossier, Boite, A.Agence, "livres", Lignes[i][4]);
					Directory.CreateDirectory(Path.GetDirectoryName(Livre));
					if (File.Exists(Fichier))
					{
						File.Delete(Livre);
						File.Move(Fichier, Livre);
					}
				}
				Lignes[i][5] = "CONFIRME";
				Ecrire(Accuses, Lignes);
			}
			A.Sortie("_strErreur", Err);
			return Err != "" ? Err : "accusé " + Lignes[i][0] + " confirmé (" + Lignes[i][4] + ")";
		}

		/// <summary>
		/// An error in the form tipi_global.ExtraireCodeErreur reads.
		/// </summary>
		private static string Erreur(string Texte, string Code, string NomFichier)
		{
			return "<Erreur>" + Texte + "</Erreur><CodeErreur>" + Code + "</CodeErreur><NomFichier>" + NomFichier + "</NomFichier>";
		}

		private string NouvelEchange(Appel A)
		{
			string Numero = Suivant(Echanges);
			Ajouter(Echanges, Numero, A.Service, A.Agence);
			return Numero;
		}

		private string NouvelAccuse(Appel A, string Echange, string Nom)
		{
			string Numero = Suivant(Accuses);
			Ajouter(Accuses, Numero, A.Service, A.Agence, Echange, Nom, EnAttente);
			return Numero;
		}

		/// <summary>
		/// One more than the highest number of the file's first field, on 8 digits.
		/// </summary>
		private string Suivant(string Fichier)
		{
			long Plus = 0, Numero;
			foreach (string[] Ligne in Lire(Fichier))
				if (long.TryParse(Ligne[0], out Numero) && Numero > Plus)
					Plus = Numero;
			return (Plus + 1).ToString("D8");
		}

		private static string Aleatoire(string Caracteres, int Longueur)
		{
			byte[] Octets = new byte[Longueur];
			using (RandomNumberGenerator Generateur = RandomNumberGenerator.Create())
				Generateur.GetBytes(Octets);
			StringBuilder Texte = new StringBuilder();
			foreach (byte Octet in Octets)
				Texte.Append(Caracteres[Octet % Caracteres.Length]);
			return Texte.ToString();
		}

		/// <summary>
		/// Index of the first line whose leading fields equal Champs, -1 when none.
		/// </summary>
		private static int Trouver(List<string[]> Lignes, params string[] Champs)
		{
			for (int i = 0; i < Lignes.Count; i++)
			{
				int j = 0;
				while (j < Champs.Length && j < Lignes[i].Length && Lignes[i][j] == Champs[j])
					j++;
				if (j == Champs.Length)
					return i;
			}
			return -1;
		}

		private List<string[]> Lire(string Fichier)
		{
			List<string[]> Lignes = new List<string[]>();
			string Chemin = Path.Combine(Dossier, Fichier);
			if (File.Exists(Chemin))
				foreach (string Ligne in File.ReadAllLines(Chemin))
					if (Ligne.Trim() != "")
						Lignes.Add(Ligne.Trim().Split(';'));
			return Lignes;
		}

		private void Ecrire(string Fichier, List<string[]> Lignes)
		{
			File.WriteAllLines(Path.Combine(Dossier, Fichier), Lignes.ConvertAll(Ligne => string.Join(";", Ligne)));
		}

		private void Ajouter(string Fichier, params string[] Champs)
		{
			File.AppendAllText(Path.Combine(Dossier, Fichier), string.Join(";", Champs) + Environment.NewLine);
		}
	}
}
