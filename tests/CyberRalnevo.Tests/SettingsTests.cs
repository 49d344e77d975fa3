/*
 * Runs the program's settings, purge and register forms in this process, on a workspace whose ini
 * also holds Registres=30. Each test shows a form or invokes a handler through Menu, sets its
 * controls, and clicks as a user would. A DialogAnswerer presses OK on any message box and keeps
 * its text. The test then checks Cyberramq.ini, the log files, or the values tipi_global.Unit
 * loads. The base class has already made the workspace the current folder and loaded its settings,
 * so Global starts from that ini.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Global = tipi_global.Unit;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// The jobs run from the menus through their forms: Paramètres, Options d'épuration,
	/// Épuration manuelle and the two registers.
	/// </summary>
	public class SettingsTests : EnProcessus
	{
		/// <summary>
		/// Adds Registres=30 to the workspace ini; OptionsEpuration expects ParmRegis to start at
		/// "30", and the purge test relies on 30 days kept.
		/// </summary>
		public SettingsTests() : base("Registres=30\r\n") { }

		/// <summary>Clicks a button of a shown form as its user does.</summary>
		private static void Click(Form form, string button)
		{
			Desktop.Click(form, button);
			// Lets the window messages queued by the click run before the test looks at the form
			// or the files.
			Application.DoEvents();
		}

		[Theory]
		[InlineData("ABC61234", "61234", false)]
		[InlineData("XYZ81234", "81234", true)]
		[InlineData("ABC16234", "16234", false)]
		public void Parametres_SavesCyberramqIni_ThatIsReadBackTheSame(string user, string agency, bool dentist)
		{
			using (var answers = new DialogAnswerer("OK"))
			using (var form = new tipi_parametres.TFormParametres())
			{
				form.Show();
				// The workspace ini holds User=ABC61234, so showing the form fills it from that
				// file.
				Assert.Equal("ABC61234", form.UserFromParm);
				form.UserFromParm = user;
				form.NoIntervenantFromParm = agency;
				form.PasswordFromParm = "nouveau";
				form.cbVacFromParm = true;
				form.cbCPvalideFromParm = true;
				// The test sets no dentist option, yet the cases expect it read back:
				// XYZ81234/81234 gives RbDent true with Alacte and Vac false, and the other two
				// cases give the reverse.
				Click(form, "ButtonOk");

				// No message and a hidden form mean the settings passed every check and were
				// saved.
				Assert.Empty(answers.Seen);
				Assert.False(form.Visible);
				// A fresh form that reads the ini shows the values survived the round trip, with
				// DirRalnevo and DirLog still the workspace folders.
				var back = new tipi_parametres.TFormParametres();
				back.ReadConfiguration();
				Assert.Equal(new[] { user, agency, "nouveau", W.Ralnevo, W.Dir },
					new[] { back.UserFromParm, back.NoIntervenantFromParm, back.PasswordFromParm, back.DirRalnevoFromParm, back.DirLogFromParm });
				Assert.Equal(new[] { !dentist, !dentist, false, dentist, true },
					new[] { back.cbAlacteFromParm, back.cbVacFromParm, back.cbSalFromParm, back.RbDentFromParm, back.cbCPvalideFromParm });
				// Loads the same file again through tipi_global, so the saved settings agree with
				// the form.
				Global.ChargerLesParametres();
				Assert.Equal(dentist, Global.ParmRbDent);
				Assert.Equal(!dentist, Global.ParmCbVac);
			}
		}

		/// <summary>
		/// Each case breaks one rule: a seven-character user, a user whose digits differ from the
		/// agency, an empty password, agencies 60999, 87000, 11234 and 17000 outside the accepted
		/// ranges, or no billing mode checked.
		/// </summary>
		[Theory]
		[InlineData("ABC6123", "61234", "secret", true, "il lui manque des caractères")]
		[InlineData("ABC61235", "61234", "secret", true, "Votre no Intervenant ne correspond pas à votre identifiant TIP-I")]
		[InlineData("ABC61234", "61234", "", true, "Le mot de passe ne peut pas être vide")]
		[InlineData("ABC60999", "60999", "secret", true, "Le numéro d'agence est hors limite: (60999)")]
		[InlineData("ABC87000", "87000", "secret", true, "Le numéro d'agence est hors limite: (87000)")]
		[InlineData("ABC11234", "11234", "secret", true, "Le numéro d'agence est hors limite: (11234)")]
		[InlineData("ABC17000", "17000", "secret", true, "Le numéro d'agence est hors limite: (17000)")]
		[InlineData("ABC61234", "61234", "secret", false, "Vous devez choisir au moins un mode de facturation")]
		public void Parametres_RefusesFaultySettings_WithTheirMessage(string user, string agency, string password, bool alacte, string message)
		{
			using (var answers = new DialogAnswerer("OK"))
			using (var form = new tipi_parametres.TFormParametres())
			{
				// The ini is captured first so the test can prove that a refusal writes nothing.
				string before = File.ReadAllText(W.Ini);
				form.Show();
				form.UserFromParm = user;
				form.NoIntervenantFromParm = agency;
				form.PasswordFromParm = password;
				form.cbAlacteFromParm = alacte;
				Click(form, "ButtonOk");

				Assert.Contains(answers.Seen, m => m.Contains(message));
				// A refused form stays shown, so the user can correct it.
				Assert.True(form.Visible);
				Assert.Equal(before, File.ReadAllText(W.Ini));
			}
		}

		[Fact]
		public void OptionsEpuration_SavesModeAndDays_ThatTheSettingsLoad()
		{
			using (var answers = new DialogAnswerer("OK"))
			using (var form = new tipi_epuration.TFormEpurer())
			{
				// These are the values loaded from the base ini, which has no Mode or Historique
				// line.
				Assert.Equal(new[] { "Manuel", "90", "30" }, new[] { Global.ParmMode, Global.ParmHisto, Global.ParmRegis });
				form.Show();
				Desktop.Control<CheckBox>(form, "cbAuto").Checked = true;
				Desktop.Control<TextBox>(form, "TextBoxHistorique").Text = "30";
				// Zero days is refused, and the "Mode=" check proves nothing was written on that
				// click.
				Desktop.Control<TextBox>(form, "TextBoxRegistres").Text = "0";
				Click(form, "ButtonOk");
				Assert.Contains(answers.Seen, m => m.Contains("Le nombre de jours à conserver doit être un nombre entier plus grand que zéro."));
				Assert.DoesNotContain("Mode=", File.ReadAllText(W.Ini));

				Desktop.Control<TextBox>(form, "TextBoxRegistres").Text = "45";
				Click(form, "ButtonOk");
				// Clearing the globals makes the following asserts reflect the reload, not values
				// the form may have set itself.
				Global.ParmMode = Global.ParmHisto = Global.ParmRegis = null;
				Global.ChargerLesParametres();

				Assert.Equal(new[] { "Auto", "30", "45" }, new[] { Global.ParmMode, Global.ParmHisto, Global.ParmRegis });
				// Only the earlier refusal showed a message; the valid save showed none.
				Assert.Single(answers.Seen);
			}
		}

		[Fact]
		public void EpurationManuelle_DropsLogLinesAndBackupsOlderThanTheDaysKept()
		{
			using (var main = new tipi_principale.TFormPrincipale())
			using (var answers = new DialogAnswerer("OK"))
			{
				string old = DateTime.Now.AddDays(-31).ToString("yyyy-MM-dd HH:mm:ss"), kept = DateTime.Now.AddDays(-29).ToString("yyyy-MM-dd HH:mm:ss");
				string[] logs = { "Cyberramqliste.log", "Cyberramq.log", "Transmis.log", "ValiderRam.log" };
				foreach (string log in logs)
					File.WriteAllLines(W.Path_(log), new[] { old + "  Envoye  ancien", kept + "  Envoye  garde", "sans date, gardee" });
				// Appends a fourth line, dated now, to Cyberramqliste.log; after the purge it is
				// expected at index 2.
				Global.LogListe("ENVOIDELOT", "LOT: 1234567", "");
				string recent = File.ReadAllLines(W.Path_("Cyberramqliste.log"))[3];
				// The zip backups lie beside the zips, in the RALNEVO folder.
				string oldZip = Path.Combine(W.Ralnevo, "E1234567.zip.bkp"), keptZip = Path.Combine(W.Ralnevo, "E7654321.zip.bkp");
				File.WriteAllText(oldZip, "");
				File.WriteAllText(keptZip, "");
				// Backups are aged by their last write time, not by a date inside them.
				File.SetLastWriteTime(oldZip, DateTime.Now.AddDays(-31));
				File.SetLastWriteTime(keptZip, DateTime.Now.AddDays(-29));

				// Runs the menu handler through reflection, as choosing Épuration manuelle does.
				Menu(main, "MenuItemEpurationManuelle_Click");

				foreach (string log in logs)
				{
					string[] lines = File.ReadAllLines(W.Path_(log));
					Assert.Equal(new[] { kept + "  Envoye  garde", "sans date, gardee" }, new[] { lines[0], lines[1] });
				}
				Assert.Equal(recent, File.ReadAllLines(W.Path_("Cyberramqliste.log"))[2]);
				Assert.False(File.Exists(oldZip));
				Assert.True(File.Exists(keptZip));
				Assert.Contains(answers.Seen, m => m.Contains("Épuration terminée avec succès !"));
				Assert.Equal(3, main.ListBox.Items.Count);
			}
		}

		[Fact]
		public void Registres_ShowTheTransmissionLogAndTheFilesSent()
		{
			string none = "";
			// One variable serves both ref arguments; neither value is read afterwards.
			Global.LogTransmission(Global.PathFichierLog, "ENVOI DE FACTURES", "E1234567.zip", "", ref none, ref none, "ACC-0001", true);
			Global.LogFichierTransmis("E1234567.ZIP", "M1234567.xml");
			// Each pair names a register form, the log file it displays, and a text that must
			// appear in it.
			foreach (var pair in new[] { Tuple.Create((Form)new tipi_registre.TFormRegistre(), "Cyberramq.log", "ACC-0001"),
				Tuple.Create((Form)new tipi_fichTransmis.TFormFichTransmis(), "Transmis.log", "E1234567.ZIP   M1234567.xml") })
				using (Form form = pair.Item1)
				{
					form.Show();
					string shown = Desktop.Control<TextBox>(form, "TextBoxRegistre").Text;
					// The text box shows the whole log file unchanged.
					Assert.Equal(File.ReadAllText(W.Path_(pair.Item2)), shown);
					Assert.Contains(pair.Item3, shown);
					form.Close();
				}
		}
	}
}
