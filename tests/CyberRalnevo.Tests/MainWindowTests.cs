using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// The main window's own jobs: its start, the TIP-I password prompt, the desktop's opener for
	/// the web pages, help and mail, Quitter, and the "Projet TIP-I" window.
	/// </summary>
	public class MainWindowTests : EnProcessus
	{
		[Fact]
		public void Start_Manuel_ActivatesMachinePassword_RestoresCrashFiles_Purges_ClosesOnEscape()
		{
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			using (var server = new RalnevoServer())
			using (var w = new Workspace("IDMachine=M000000001\r\nPWMachine=ancien\r\nDateMotDePasse="
				+ DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd") + "\r\nMode=Auto\r\nRegistres=30\r\n"))
			{
				File.WriteAllText(Path.Combine(server.Data, "machines.txt"), "M000000001;61234;ancien;ACTIF\n");
				File.WriteAllText(Path.Combine(w.Ralnevo, "A123456.RAM.bkp"), "");
				File.WriteAllText(Path.Combine(w.Ralnevo, "A123456.req.bkp"), "");
				File.WriteAllText(w.Path_("Cyberramqliste.log"), "2000-01-01 10:00:00  Recu    Releve\r\n"
					+ today + " 09:00:00  Recu    Etat\r\n");

				using (var program = new Desktop(w, server, "MANUEL"))
				{
					program.Key("Erreur CyberRALNEVO", "Return");
					// F12 is Fichier > Fermer, for a start without input method (see Desktop.WithoutInputMethod).
					program.Key("CyberRALNEVO, - Version", program.WithoutInputMethod ? "F12" : "Escape");
					Assert.True(program.Ended());
				}

				string pw = Jobs.Lire(w, "PWMachine");
				Assert.Contains("M000000001;61234;" + pw + ";ACTIF", server.Read("machines.txt"));
				Assert.Contains("DateMotDePasse=" + today, w.Read("Cyberramq.ini"));
				Assert.Equal(new[] { "A123456.RAM", "A123456.req" }, Directory.GetFiles(w.Ralnevo).Select(Path.GetFileName).OrderBy(n => n));
				Assert.DoesNotContain("2000-01-01", w.Read("Cyberramqliste.log"));
				Assert.Contains(today + " 09:00:00", w.Read("Cyberramqliste.log"));
			}
		}

		[Fact]
		public void Quitter_FichierFermerF12_EndsTheProgram()
		{
			using (var w = new Workspace("IDMachine=M000000001\r\nPWMachine=ancien\r\nDateMotDePasse="
				+ DateTime.Now.ToString("yyyy-MM-dd") + "\r\n"))
			using (var program = new Desktop(w, null, "MANUEL"))
			{
				program.Key("CyberRALNEVO, - Version 1.0A", "F12");
				Assert.True(program.Ended());
			}
		}

		[Fact]
		public void MotDePasseTipi_OnlyTheConfiguredPasswordOpens_AnnulerCancels()
		{
			DialogResult afterWrong = DialogResult.None;
			string[] seen = null;
			using (Desktop.WhenShown("Mot de passe TIP-I", f =>
			{
				// Made once the prompt shows, so that it answers the message box, not the prompt.
				using (var answers = new DialogAnswerer("OK"))
				{
					Type(f, "faux");
					afterWrong = f.DialogResult;
					seen = answers.Seen.ToArray();
					Type(f, "secret");
				}
			}))
				Assert.Equal(DialogResult.OK, new tipi_Password.TFormPassword().ShowDialog());
			Assert.Equal(DialogResult.None, afterWrong);
			Assert.Contains(seen, s => s.Contains("invalide"));

			using (Desktop.WhenShown("Mot de passe TIP-I", f => Desktop.Click(f, "ButtonAnnuler")))
				Assert.Equal(DialogResult.Cancel, new tipi_Password.TFormPassword().ShowDialog());
		}

		private static void Type(Form f, string password)
		{
			Desktop.Control<TextBox>(f, "TextBoxPassword").Text = password;
			Desktop.Click(f, "ButtonOk");
		}

		/// <summary>
		/// Aide opens CyberRalnevo.pdf of the log folder; without it the user is told. (Handing an
		/// address to the desktop's opener can't be checked here: Debian's Mono 6.8 doesn't start
		/// xdg-open for Process.Start of a URL or a document.)
		/// </summary>
		[Fact]
		public void Aide_WithoutThePdf_SaysItIsMissing()
		{
			using (var form = new tipi_principale.TFormPrincipale())
			using (var answers = new DialogAnswerer("OK"))
			{
				Menu(form, "MenuItemAide_Click");
				Assert.Contains(answers.Seen, m => m.Contains("Le fichier CyberRalnevo.pdf est introuvable !"));
			}
		}

		[Fact]
		public void ProjetTipi_Parametres_SavesTipiIni_ThatChargerReadsBack()
		{
			using (var main = new tipi_main.FormMain())
			{
				// t:\tip-i\source\tipi.ini: with MONO_IOMAP=all, Mono 6.8 keeps "t:" as a folder of the current one.
				string ini = W.Path_("t:/tip-i/source/tipi.ini");
				Directory.CreateDirectory(Path.GetDirectoryName(ini));
				main.Show();
				using (Desktop.WhenShown("Paramètres", f =>
				{
					Desktop.Control<TextBox>(f, "TextBoxUser").Text = "ABC61234";
					Desktop.Control<TextBox>(f, "TextBoxNoIntervenant").Text = "61234";
					Desktop.Click(f, "ButtonSauvegarder");
					f.Close();
				}))
					Desktop.Click(main, "ButtonParm");
				Assert.Contains("User=ABC61234", File.ReadAllText(ini));
				// The password is not kept as it was typed.
				Assert.DoesNotContain("<password>", File.ReadAllText(ini));

				using (var dialog = new tipi_parm.FormParametres())
				{
					dialog.Show();
					Desktop.Click(dialog, "ButtonCharger");
					Assert.Equal(new[] { "ABC61234", "<password>", "61234", "16034" },
						new[] { "TextBoxUser", "TextBoxPassword", "TextBoxNoIntervenant", "TextBoxNoDevpr" }
							.Select(n => Desktop.Control<TextBox>(dialog, n).Text));
				}
			}
		}
	}
}
