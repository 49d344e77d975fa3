/*
 * Tests batch validation in this process: the batch list, the per-file validation form, the RAM
 * field rules, the SAL data check and the companion-file check. Each test writes fixed-width files
 * into the RALNEVO folder through Ecrire, Ligne and LigneRam. It then calls the code and checks
 * the validation list, the status bar, which batches stay checked, and what ValiderRam.log and
 * Cyberramqliste.log hold. Message boxes are answered by a DialogAnswerer wherever a step shows
 * one. The global settings loaded by the base class, such as ParmCbCPvalide, are set by the tests
 * that depend on them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Borland.Vcl.Classes;
using tipi_liste_lots;
using tipi_ValiderRam;
using Xunit;
using R = tipi_constraintesRam.Unit;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// Job 8, Valider lot / Valider tous: TFormListeLots, TFormValiderRam, tipi_constraintesRam,
	/// tipi_ValiderSal, and the companion-file check the send jobs run first.
	/// </summary>
	public class ValidationTests : EnProcessus
	{
		/// <summary>Enrg, NAM and postal code wrong.</summary>
		private static readonly string Fautive = LigneRam(2, "3", 22, "ABC         ", 159, "H2X 1Y");

		/// <summary>The program's logs are written by StreamWriter, in UTF-8.</summary>
		private string Log(string nom) { return File.ReadAllText(W.Path_(nom)); }

		/// <summary>
		/// Returns the items of a list box as strings, in display order.
		/// </summary>
		private static string[] Lignes(ListBox l) { return l.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

		/// <summary>
		/// In this process ParamStr(2) is the test host's port number, so FichierALister lists no
		/// batch: the lines are added as ChargerListBox writes them (name from column 22).
		/// </summary>
		private static CheckedListBox Lister(TFormListeLots f, params string[] noms)
		{
			CheckedListBox l = Desktop.Control<CheckedListBox>(f, "ListBox");
			l.Items.Clear();
			// "2024-01-01 10:00:00" plus two spaces is 21 characters, so the name starts at
			// zero-based offset 21, which is column 22. Each line is added checked, as if selected
			// for sending.
			foreach (string n in noms) l.Items.Add("2024-01-01 10:00:00  " + n.PadRight(15), true);
			return l;
		}

		[Fact]
		public void Valider_lot_montre_les_erreurs_du_lot_choisi_et_le_retire_de_l_envoi()
		{
			// One clean line and the faulty one: 2 invoices, 1 of them wrong, with 3 errors.
			Ecrire("1234567.RAM", LigneRam(), Fautive);
			var f = new TFormListeLots();
			f.Show();
			CheckedListBox l = Lister(f, "1234567.RAM");
			l.SelectedIndex = 0;
			string[] vus = null, barre = null;
			// Polls every 200 ms for the validation form that the click opens, copies its list and
			// status bar, then closes it so the test can go on.
			var t = new Timer { Interval = 200 };
			t.Tick += delegate
			{
				TFormValiderRam v = Application.OpenForms.OfType<TFormValiderRam>().FirstOrDefault(x => x.Visible);
				if (v == null) return;
				vus = Lignes(Desktop.Control<ListBox>(v, "ListBox"));
				barre = Desktop.Control<StatusBar>(v, "StatusBar").Panels.Cast<StatusBarPanel>().Select(p => p.Text).ToArray();
				v.Close();
			};
			t.Start();
			using (new DialogAnswerer("OK"))
				Desktop.Click(f, "ButtonValideLot");
			t.Stop();
			f.Close();

			// An error line holds the lot, the NCE 0001 and the name, then each failing field with
			// its value.
			Assert.Equal(new[] { "1234567 0001 TREMBLAY,JEAN  Err: ENRG (3) Err: NAM (ABC         ) Err: CODE_POSTAL (H2X 1Y)" }, vus);
			Assert.Equal(new[] { "Nombre de factures : 2", "Nombre de factures erronées : 1", "Nombre d'erreurs totales : 3" }, barre);
			// A batch with errors is unchecked, which leaves it out of the send.
			Assert.False(l.GetItemChecked(0));
			// The log keeps the first 30 characters of each entry.
			Assert.Contains("1234567 0001 TREMBLAY,JEAN  Er", Log("ValiderRam.log"));
			string liste = Log("Cyberramqliste.log");
			// Cyberramqliste.log gets one ERREUR line for each kind of error found.
			Assert.Contains("ERREUR  Enrg invalide", liste);
			Assert.Contains("ERREUR  Code Postal invalide", liste);
		}

		[Fact]
		public void ValiderRam_d_un_lot_sans_erreur_le_dit_et_le_note()
		{
			Ecrire("1234567.RAM", LigneRam());
			var v = new TFormValiderRam();
			// The starting values are deliberately wrong, so the asserts prove that ValiderRam
			// overwrites them.
			bool errone = true; int nb = -1; string lot = "", nam = "";

			Assert.True(v.ValiderRam(Path.Combine(W.Ralnevo, "1234567.RAM"), ref errone, ref nb, ref lot, ref nam));

			Assert.False(errone);
			Assert.Equal(0, nb);
			Assert.Equal(new[] { "1234567  *** Aucune erreur détectée ***" }, Lignes(Desktop.Control<ListBox>(v, "ListBox")));
			Assert.Contains("1234567  *** Aucune", Log("ValiderRam.log"));
		}

		/// <summary>
		/// Errors counted for the file validated alone; a postal code does not clear what an
		/// earlier line found; a blank count is no error; a line whose trailing blanks were
		/// stripped is checked as blanks.
		/// </summary>
		[Fact]
		public void ValiderRam_compte_les_erreurs_de_chaque_fichier()
		{
			tipi_global.Unit.ParmCbCPvalide = true;
			// Three lines give two errors: one from the first line's changed start and the postal
			// code on the second. The trimmed third line adds none.
			Ecrire("1111111.RAM", LigneRam(0, "05"), LigneRam(159, "H2X 1Y"), LigneRam().TrimEnd());
			Ecrire("2222222.RAM", LigneRam(98, "X"), LigneRam(323, "2401", 327, "01000000000000", 342, "00123"));
			var v = new TFormValiderRam();
			bool errone = false; int nb = 0; string lot = "", nam = "";

			Assert.False(v.ValiderRam(Path.Combine(W.Ralnevo, "1111111.RAM"), ref errone, ref nb, ref lot, ref nam));
			Assert.True(errone);
			Assert.Equal(2, nb);
			// Validating the same file twice still shows one line and counts one sex error, so the
			// list and counts restart on each call. The line with fields at 323, 327 and 342
			// raises no error.
			for (int fois = 0; fois < 2; fois++)
				v.ValiderRam(Path.Combine(W.Ralnevo, "2222222.RAM"), ref errone, ref nb, ref lot, ref nam);

			Assert.Equal(new[] { "1234567 0001 ABCD12345678  Err: SEXE (X)" }, Lignes(Desktop.Control<ListBox>(v, "ListBox")));
			Assert.Equal(1, tipi_ValiderRam.Unit.nbErrSexe);
		}

		/// <summary>
		/// A postal code alone does not keep a batch from being sent when the settings say such
		/// codes are left out of the XML; any other error does.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ValiderLesRams_decoche_les_lots_fautifs(bool cpValide)
		{
			tipi_global.Unit.ParmCbCPvalide = cpValide;
			Ecrire("1111111.RAM", LigneRam(10, "1111111"));
			Ecrire("2222222.RAM", LigneRam(10, "2222222", 159, "H2X 1Y"));
			// Swaps the lot number at offset 10, so the faulty line belongs to lot 3333333.
			Ecrire("3333333.RAM", Fautive.Remove(10, 7).Insert(10, "3333333"));
			Ecrire("4444444.sal", Ligne(30, 0, "4444444", 22, "S4444444"));
			// The .sal names S4444444 at offset 22, and that data file's agency 51234 is refused,
			// so the SAL batch fails too.
			Ecrire("S4444444", Ligne(1103, 4, "51234", 9, "4444444", 1100, "000"));
			var f = new TFormListeLots();
			CheckedListBox l = Lister(f, "1111111.RAM", "2222222.RAM", "3333333.RAM", "4444444.sal");

			// Returns false because at least one batch was unchecked.
			Assert.False(f.ValiderLesRams());

			Assert.Equal(new[] { true, cpValide, false, false }, Enumerable.Range(0, 4).Select(l.GetItemChecked));
			// NombreDeRam counts the batches still checked: 2 when postal codes are tolerated,
			// otherwise 1.
			Assert.Equal(cpValide ? 2 : 1, f.NombreDeRam());
			Assert.Equal(cpValide, Log("Cyberramqliste.log").Contains("Trouvé  Code Postal invalide"));
			f.Dispose();
		}

		/// <summary>
		/// Extended-leave values 000 and 005 pass and 001 fails; agency 51234 fails; with no data
		/// file at all, a message box reports it.
		/// </summary>
		[Theory]
		[InlineData("61234", "000", true, "4444444  *** Aucune erreur détectée ***")]
		[InlineData("61234", "005", true, "4444444  *** Aucune erreur détectée ***")]
		[InlineData("51234", "000", false, "4444444 0001 ABCD12345678  Err: Agence erronée (51234)")]
		[InlineData("61234", "001", false, "4444444 0001 ABCD12345678  Err: Jrs de congés prolongés hors limite (001)")]
		[InlineData(null, null, false, "Impossible de valider le lot SAL, car le fichier Data est introuvable.")]
		public void ValiderSal_verifie_agence_et_conge_prolonge_du_fichier_de_donnees(string agence, string conge, bool valide, string message)
		{
			Ecrire("4444444.sal", Ligne(30, 0, "4444444", 22, "S4444444"));
			// The data file is written as S4444444.dat, and ValiderSal still finds it from the
			// name S4444444 in the .sal.
			if (agence != null)
				Ecrire("S4444444.dat", Ligne(1103, 4, agence, 9, "4444444", 16, "0001", 22, "ABCD12345678", 1100, conge));
			using (var d = new DialogAnswerer("OK"))
			{
				Assert.Equal(valide, tipi_ValiderSal.Unit.ValiderSal("4444444.sal"));
				// Without a data file the message comes through a box; otherwise it is read from
				// ListeErrSal.
				Assert.Contains(message, agence == null ? string.Join("", d.Seen) : tipi_ValiderSal.Unit.ListeErrSal.Text);
			}
		}

		/// <summary>
		/// Agency 16034 is accepted while 17034, 80234 and 51234 are not; a lowercase postal code
		/// passes, and a five-character one fails.
		/// </summary>
		[Theory]
		[InlineData("Nam", "ABC*12345678", true)]
		[InlineData("Nam", "ABCD1234567X", false)]
		[InlineData("Agence", "16034", true)]
		[InlineData("Agence", "17034", false)]
		[InlineData("Agence", "80234", false)]
		[InlineData("Agence", "51234", false)]
		[InlineData("Licence", "612345", true)]
		[InlineData("Licence", "212345", false)]
		[InlineData("Referant", "000000", false)]
		[InlineData("CodePostal", "h2x1y4", true)]
		[InlineData("CodePostal", "H2X1Y", false)]
		[InlineData("Sexe", "x", false)]
		[InlineData("Champ", "000", false)]
		[InlineData("ChampZero", "000", true)]
		[InlineData("ChampZero", "0 0", false)]
		public void Regles_des_champs_RAM(string regle, string valeur, bool attendu)
		{
			// The last argument decides whether an all-zero field is valid: "000" is refused
			// without it and accepted with it, while "0 0" is refused either way.
			bool r = regle == "Nam" ? R.EstUnNam(valeur)
				: regle == "Agence" ? R.EstUneAgence(valeur)
				: regle == "Licence" ? R.EstUneLicence(valeur)
				: regle == "Referant" ? R.EstUnReferant(valeur)
				: regle == "CodePostal" ? R.EstUnCodePostal(valeur)
				: regle == "Sexe" ? R.EstUnSexe(valeur)
				: R.ChampValide(valeur, 3, 3, regle == "ChampZero");
			Assert.Equal(attendu, r);
		}

		[Fact]
		public void DetecterReqVacEtSalManquant_signale_chaque_fichier_compagnon_absent()
		{
			Ecrire("1234567.RAM", LigneRam());
			Ecrire("1234567.req", "1234567");
			// Data files X7654321 and S2222222 hold their lot at offset 9. Only the RAM is listed,
			// yet the .vac and .sal pairs found in the folder are checked as well.
			Ecrire("X7654321", Ligne(20, 9, "7654321"));
			Ecrire("7654321.vac", "7654321");
			Ecrire("S2222222", Ligne(20, 9, "2222222"));
			Ecrire("2222222.sal", "2222222");
			var rams = new TStringList();
			rams.Add("1234567.RAM");
			using (var d = new DialogAnswerer("OK"))
			{
				// All companions are present, so nothing is missing and the call returns false.
				Assert.False(tipi_fichiers.Unit.DetecterReqVacEtSalManquant(W.Ralnevo, rams));
				File.Delete(Path.Combine(W.Ralnevo, "1234567.req"));
				File.Delete(Path.Combine(W.Ralnevo, "7654321.vac"));
				File.Delete(Path.Combine(W.Ralnevo, "2222222.sal"));

				Assert.True(tipi_fichiers.Unit.DetecterReqVacEtSalManquant(W.Ralnevo, rams));

				// Each missing companion gives one message, in the order REQ, VAC, SAL. The VAC
				// and SAL messages pair the data file with the missing companion, separated by
				// four spaces.
				Assert.Equal(3, d.Seen.Count);
				Assert.StartsWith("Fichier REQ manquant: ", d.Seen[0]);
				Assert.Contains("1234567.RAM", d.Seen[0]);
				Assert.Contains("X7654321    7654321.vac", d.Seen[1]);
				Assert.Contains("S2222222    2222222.sal", d.Seen[2]);
			}
		}
	}
}
