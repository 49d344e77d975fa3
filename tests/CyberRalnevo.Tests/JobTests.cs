using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// The jobs that talk to the RALNEVO, run as the program's users run them: the built program
	/// started in the workspace against the replacement server, unattended with SERVEUR, as the
	/// billing software starts it with MEDIRAM, and answered by a user where it asks.
	/// </summary>
	public class JobTests : EnProcessus
	{
		/// <summary>
		/// Jobs 1 and 12: a start without machine id shows "Création d'un identifiant machine"
		/// (the dialog of the menu too); Générer, its default button, has the server make the id
		/// and its password, which are saved in the settings. With a wrong TIP-I password the server
		/// refuses, nothing is saved and the program can't go on.
		/// </summary>
		[Theory]
		[InlineData("secret", true)]
		[InlineData("faux", false)]
		public void Demarrage_SansIdentifiantMachine_LeGenere(string motDePasseTipi, bool genere)
		{
			using (var s = new RalnevoServer())
			{
				Jobs.Regler(W, "Password", motDePasseTipi);
				using (var programme = new Desktop(W, s, "LOT", "SERVEUR"))
				{
					programme.Key("identifiant machine", "Return");
					if (!genere)
						programme.Key("Erreur CyberRALNEVO", "Return");
					Assert.True(programme.Ended());
				}
				string id = Jobs.Lire(W, "IDMachine"), pw = Jobs.Lire(W, "PWMachine");
				Assert.Equal(genere, id != "");
				if (genere)
				{
					Assert.Contains(id + ";61234;" + pw + ";ACTIF", s.Read("machines.txt"));
					Assert.Equal(Jobs.Aujourdhui, Jobs.Lire(W, "DateMotDePasse"));
				}
				else
					Assert.Contains("<CodeErreur>1001</CodeErreur>", W.Read("LogDetailSvr.txt"));
			}
		}

		/// <summary>
		/// Job 12: the machine id and password that the server gave are saved with today's date,
		/// and the program goes on with them.
		/// </summary>
		[Fact]
		public void GenererIdentifiant_EnregistreEtGardeLeNouveau()
		{
			Jobs.Machine(null, W, "61234");
			var f = new tipi_generer_ID.TFormGenererId();
			Assert.True((bool)typeof(tipi_generer_ID.TFormGenererId).GetMethod("EcrireLidentifiant", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(f, new object[] { "M900000002", "machine2" }));

			Assert.Equal(new[] { "M900000002", "machine2", Jobs.Aujourdhui }, new[] { Jobs.Lire(W, "IDMachine"), Jobs.Lire(W, "PWMachine"), Jobs.Lire(W, "DateMotDePasse") });
			Assert.Equal(new[] { "M900000002", "machine2", Jobs.Aujourdhui }, new[] { tipi_global.Unit.ParmIdMachine, tipi_global.Unit.ParmPwMachine, tipi_global.Unit.ParmDateMotDePasse });
			f.Dispose();
		}

		/// <summary>
		/// Job 11: ACTIVERID SERVEUR, and a MANUEL start once the password is older than a day,
		/// swap the machine password for a new one that the server makes current, the old one
		/// void; a MANUEL start the same day keeps it.
		/// </summary>
		[Theory]
		[InlineData("ACTIVERID", "2020-01-01", true)]
		[InlineData("MANUEL", "2020-01-01", true)]
		[InlineData("MANUEL", null, false)]
		public void ActiverMotDePasseMachine(string mode, string date, bool active)
		{
			using (var s = new RalnevoServer())
			{
				Jobs.Machine(s, W, "61234");
				Jobs.Regler(W, "DateMotDePasse", date ?? Jobs.Aujourdhui);

				W.Run(s, mode, "SERVEUR");

				string nouveau = Jobs.Lire(W, "PWMachine");
				Assert.Equal(active, nouveau != "machine1");
				Assert.Contains("M900000001;61234;" + nouveau + ";ACTIF", s.Read("machines.txt"));
				if (active)
				{
					Assert.Contains("M900000001;61234;machine1;ANNULE", s.Read("machines.txt"));
					Assert.Equal(Jobs.Aujourdhui, Jobs.Lire(W, "DateMotDePasse"));
					Assert.Contains("Activer PW        OK", W.Read("Cyberramq.log"));
				}
			}
		}

		/// <summary>
		/// Jobs 5, 6 and 7, LOT SERVEUR: the batch of physicians per act (.RAM), of dentists (.DNT,
		/// agency 8xxxx), of vacation (.VAC with its H file) or salaried (.SAL with its S file)
		/// becomes its XML and FICH_CTRL.xml in E1234567.zip, which the server receives and
		/// whose receipt it confirms; the logs tell it, the zip is kept as .bkp and the batch
		/// files are gone.
		/// </summary>
		[Theory]
		[InlineData("61234", "1234567.RAM", "M")]
		[InlineData("81234", "1234567.DNT", "D")]
		[InlineData("61234", "1234567.vac", "H")]
		[InlineData("61234", "1234567.sal", "S")]
		public void EnvoyerFactures(string agence, string lot, string remu)
		{
			using (var s = new RalnevoServer())
			{
				Lot(s, agence, lot, remu);
				W.Run(s, "LOT", "SERVEUR");

				string xml = remu + "1234567.xml";
				string recu = Directory.GetFiles(Path.Combine(s.Data, "recus", agence), "*", SearchOption.AllDirectories).Single();
				Assert.Equal("E1234567.zip", Path.GetFileName(recu));
				using (var zip = ZipFile.OpenRead(recu))
				{
					Assert.Equal(new[] { "FICH_CTRL.xml", xml }.OrderBy(n => n), zip.Entries.Select(e => e.Name).OrderBy(n => n));
					using (var ctrl = new StreamReader(zip.GetEntry("FICH_CTRL.xml").Open()))
					{
						string fich = ctrl.ReadToEnd();
						Assert.Contains("NOM_FICH=\"" + xml + "\"", fich);
						Assert.Contains("VERSI=\"1.0A\"", fich);
					}
				}
				string accuse = s.Read("accuses.txt").Split(';')[0];
				Assert.Contains(";E1234567.zip;CONFIRME", s.Read("accuses.txt"));
				Assert.Contains("Envoi de factures OK     E1234567.zip         " + accuse, W.Read("Cyberramq.log"));
				Assert.Contains("Lots de factures          " + accuse, W.Read("Cyberramqliste.log"));
				Assert.Contains("E1234567.ZIP   " + xml, W.Read("Transmis.log"));
				Assert.Equal(new[] { "E1234567.zip.bkp" }, Directory.GetFiles(W.Ralnevo).Select(Path.GetFileName));
			}
		}

		/// <summary>
		/// Jobs 5 to 7 when the server refuses the upload (a void machine password): the batch
		/// files come back, the zip stays as .bkp and the logs say ERREUR.
		/// </summary>
		[Fact]
		public void EnvoyerFactures_EnvoiRefuse_RameneLeLot()
		{
			using (var s = new RalnevoServer())
			{
				Lot(s, "61234", "1234567.RAM", "M");
				Jobs.Regler(W, "PWMachine", "perime");
				W.Run(s, "LOT", "SERVEUR");

				Assert.Equal(new[] { "1234567.RAM", "1234567.req", "E1234567.zip.bkp" },
					Directory.GetFiles(W.Ralnevo).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
				Assert.Contains("Envoi de factures ERREUR E1234567.zip", W.Read("Cyberramq.log"));
				Assert.Contains("Lot via validation Raln", W.Read("Cyberramqliste.log"));
				Assert.Contains("401", W.Read("LogDetailSvr.txt"));
				Assert.False(Directory.Exists(Path.Combine(s.Data, "recus")));
			}
		}

		/// <summary>
		/// Jobs 9 and 10, RELEVE / ETAT SERVEUR: the zip waiting on the server is unzipped into
		/// the RALNEVO folder as "releve" / "etat", once: the next run gets nothing.
		/// </summary>
		[Theory]
		[InlineData("RELEVE", "releve", "Il n'y a pas de relev")]
		[InlineData("ETAT", "etat", "Il n'y a pas d'")]
		public void Recevoir(string job, string nom, string rien)
		{
			using (var s = new RalnevoServer())
			{
				Jobs.Machine(s, W, "61234");
				Jobs.Boite(s, nom, "contenu " + nom);
				W.Run(s, job, "SERVEUR");

				Assert.Equal("contenu " + nom, File.ReadAllText(Path.Combine(W.Ralnevo, nom)));
				Assert.True(Existe("R0000001.ZIP.bkp"));
				Assert.Contains(" OK     R0000001.ZIP", W.Read("Cyberramq.log"));

				File.Delete(Path.Combine(W.Ralnevo, nom));
				W.Run(s, job, "SERVEUR");
				Assert.False(Existe(nom));
				Assert.Contains(rien, W.Read("LogDetailSvr.txt"));
			}
		}

		/// <summary>
		/// Job 15: started by the billing software (RELEVE MEDIRAM) the program gets the relevé
		/// and ends without a message.
		/// </summary>
		[Fact]
		public void ModeClientMediram_RecoitLeReleve()
		{
			using (var s = new RalnevoServer())
			{
				Jobs.Machine(s, W, "61234");
				Jobs.Boite(s, "releve", "contenu");
				W.Run(s, "RELEVE", "MEDIRAM");
				Assert.Equal("contenu", File.ReadAllText(Path.Combine(W.Ralnevo, "releve")));
			}
		}

		/// <summary>
		/// Job 9: when the relevé can't be had for another reason than the server's answer (here
		/// no server), the program takes the machine password for expired and asks whether to
		/// reactivate it (MessageDlg); Oui opens the activation, Non ends the run.
		/// </summary>
		[Theory]
		[InlineData("alt+n", false)]
		[InlineData("alt+o", true)]
		public void RecevoirReleve_MotDePasseExpire_OffreDeLeReactiver(string reponse, bool activation)
		{
			Jobs.Machine(null, W, "61234");
			using (var programme = new Desktop(W, null, "RELEVE", "MEDIRAM"))
			{
				programme.Key("Confirmation", reponse);
				if (activation)
					// Tab space is Annuler, for a start without input method (see Desktop.WithoutInputMethod).
					programme.Key("Activation du mot de passe machine", programme.WithoutInputMethod ? "Tab space" : "Escape");
				// The run logs once the question is answered (how the process then ends varies under Mono).
				for (int i = 0; i < 60 && !W.Read("Cyberramq.log").Contains("Reception releve  ERREUR"); i++)
					System.Threading.Thread.Sleep(500);
			}
			Assert.Contains("Reception releve  ERREUR", W.Read("Cyberramq.log"));
		}

		/// <summary>
		/// The batch files of agency 61234 or 81234 for lot 1234567 as the billing software
		/// leaves them, and the settings that have them sent.
		/// </summary>
		private void Lot(RalnevoServer s, string agence, string lot, string remu)
		{
			Jobs.Regler(W, "NoIntervenant", agence);
			Jobs.Regler(W, "User", "ABC" + agence);
			Jobs.Machine(s, W, agence);
			if (remu == "M" || remu == "D")
			{
				Ecrire(lot, remu == "M" ? LigneRam() : Ligne(720, 0, "042", 5, agence, 10, "1234567", 18, "0001", 165, "123456", 416, "002500"));
				Ecrire("1234567.req", "1234567");
				return;
			}
			Jobs.Regler(W, "Alacte", "0");
			Jobs.Regler(W, remu == "H" ? "Vac" : "Sal", "1");
			Ecrire(lot, Ligne(30, 0, "1234567", 8, "00001", 22, remu + "1234567"));
			if (remu == "H")
				Ecrire("H1234567.dat", Ligne(1300, 0, "042", 9, "1234567", 0x3a5, "00120"));
			else
				Ecrire("S1234567", Ligne(1200, 0, "042", 4, agence, 9, "1234567", 0x31d, "00100", 1100, "000"));
		}
	}
}
