/*
 * Checks the shared routines of tipi_global.Unit, tipi_charFR.Unit and one private method of
 * TFormPrincipale by calling them directly in the test process against the workspace W. Log tests
 * read back the files these calls write and compare them with rows rebuilt at fixed widths. Reply
 * parsing and logging share one reply string. Some routines keep results in static fields
 * (pwActive, listeFichTransmis), so each test sets or reads them itself. Message boxes raised
 * along the way are answered by DialogAnswerer.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
using Global = tipi_global.Unit;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// The rules the jobs rest on: the log columns, reading the RALNEVO replies and the XML of a
	/// batch, the field checks, the plain letters of tipi_charFR and the purge's date limit.
	/// </summary>
	public class GlobalRulesTests : EnProcessus
	{
		/// <summary>
		/// Two Erreur elements and an escaped entity, so the tests can show that only the first is
		/// read and that entities are kept until TrimGarbage.
		/// </summary>
		private const string Reply = "<Reponse><Erreur>Lot &lt;refusé&gt;</Erreur><CodeErreur>E042</CodeErreur>"
			+ "<NomFichier>M1234567.xml</NomFichier><Erreur>second</Erreur></Reponse>";

		[Fact]
		public void LogTransmission_WritesFixedColumns_WithTheReplysErrorOrTheException()
		{
			// plain is 60 characters to show the text column cut to 50; a non-empty exception
			// replaces the reply's error in the row.
			string reply = Reply, none = "", plain = new string('x', 60), exception = "Délai dépassé";
			// The operation name is longer than 17 characters and comes back cut to "ENVOI DE
			// FACTURES".
			Global.LogTransmission(Global.PathFichierLog, "ENVOI DE FACTURES LONG", "E1234567.zip", "1", ref reply, ref none, "ACC-0001", false);
			Global.LogTransmission(Global.PathFichierLog, "RELEVE", "R7654321.zip", "", ref plain, ref none, "", true);
			Global.LogTransmission(Global.PathFichierLog, "ETAT", "", "", ref reply, ref exception, "", false);
			string[] l = File.ReadAllLines(W.Path_("Cyberramq.log"));

			// Expected row: columns of 17, 6, 20, 20, 15 and 50 characters joined by single
			// spaces, compared after the 20-character timestamp.
			Func<string, string, string, string, string, string, string> row = (op, result, zip, acc, type, text) =>
				string.Join(" ", op.PadRight(17), result.PadRight(6), zip.PadRight(20), acc.PadRight(20), type.PadRight(15), text.PadRight(50));

			Assert.Equal(3, l.Length);
			// The timestamp is "yyyy-MM-dd HH:mm:ss" followed by a space.
			Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d $", l[0].Substring(0, 20));
			// The type column takes CodeErreur; the text is NomFichier, then the first Erreur with
			// its entities removed.
			Assert.Equal(row("ENVOI DE FACTURES", "ERREUR", "E1234567.zip", "ACC-0001", "E042", "M1234567.xml Lot refusé"), l[0].Substring(20));
			Assert.Equal(row("RELEVE", "OK", "R7654321.zip", "", "", new string('x', 50)), l[1].Substring(20));
			// With an exception the type column reads "(Exception)" and the text is the exception,
			// not the reply's error.
			Assert.Equal(row("ETAT", "ERREUR", "", "", "(Exception)", "Délai dépassé"), l[2].Substring(20));
		}

		[Theory]
		[InlineData("ACTIVERPW", "", true, "Activé", "Mot de passe machine")]
		[InlineData("ACTIVERPW", "", false, "ERR", "Mot de passe machine")]
		[InlineData("ENVOIDELOT", "", false, "Envoyé", "Lots de factures")]
		[InlineData("ERRENVOI", "", false, "ÉCHEC", "Lot via validation Raln")]
		[InlineData("RELEVE", "", false, "Reçu", "Relevé")]
		[InlineData("RELEVE", "absent", false, "N/D", "Relevé non disponible")]
		[InlineData("ETAT", "", false, "Reçu", "État de compte")]
		[InlineData("ETAT", "absent", false, "N/D", "État non disponible")]
		[InlineData("CORRECTION", "", false, "Trouvé", "Code Postal invalide")]
		[InlineData("ERR", "Code postal", false, "ERREUR", "Code postal invalide")]
		[InlineData("FILEMISSING", "Fichier X1234567 absent!", false, "ErrLot", "Fichier X1234567 absent")]
		[InlineData("VIDE", "Ligne", false, "Erreur", "Ligne invalide")]
		[InlineData("INCONNU", "Ligne", false, "", "")]
		public void LogListe_WritesTheResultAndTextOfEachOperation(string operation, string typeErr, bool pwActive, string result, string text)
		{
			// pwActive is static; only the ACTIVERPW rows depend on it (Activé or ERR).
			Global.pwActive = pwActive;
			Global.LogListe(operation, "LOT: 1234567  Nb Err.: 3", typeErr);
			string line = File.ReadAllLines(W.Path_("Cyberramqliste.log"))[0];

			// 71 = 19 leading characters + 2 + 6 + 2 + 23 + 3 + 16, so the detail is cut to its
			// first 16 characters, "LOT: 1234567  Nb".
			Assert.Equal(71, line.Length);
			// An unknown operation such as INCONNU leaves both the result and text columns blank.
			Assert.Equal("  " + result.PadRight(6) + "  " + text.PadRight(23) + "   LOT: 1234567  Nb", line.Substring(19));
		}

		[Fact]
		public void ExtraireCodeErreur_ReadsTheFirstOfEachTag_AndIsTrueOnlyWithAnErrorText()
		{
			string texte = null, code = null, fichier = null;
			// The three refs receive the first element of each tag, still raw: "&lt;" stays until
			// TrimGarbage.
			Assert.True(Global.ExtraireCodeErreur(Reply, ref texte, ref code, ref fichier));
			Assert.Equal(new[] { "Lot &lt;refusé&gt;", "E042", "M1234567.xml" }, new[] { texte, code, fichier });
			Assert.Equal("Lot refusé", Global.TrimGarbage(texte));

			// An empty Erreur makes the result false, yet CodeErreur is still read; a missing
			// NomFichier gives "".
			Assert.False(Global.ExtraireCodeErreur("<CodeErreur>E042</CodeErreur><Erreur></Erreur>", ref texte, ref code, ref fichier));
			Assert.Equal(new[] { "", "E042", "" }, new[] { texte, code, fichier });
			// A tag without its closing or opening part yields "".
			Assert.Equal("", Global.ExtraireUneValeur("<Erreur>sans fin", "Erreur"));
			Assert.Equal("", Global.ExtraireUneValeur("sans début</Erreur>", "Erreur"));
		}

		[Fact]
		public void RetirerMot_RemovesTheFirstOccurrenceOnly()
		{
			Assert.Equal("CAB", Global.RetirerMot("ABCAB", "AB"));
			Assert.Equal("R1234567", Global.RetirerMot("R1234567.ZIP", ".ZIP"));
			// Only the first ".ZIP" is removed, and the match is case-sensitive.
			Assert.Equal("R12.ZIP", Global.RetirerMot("R1.ZIP2.ZIP", ".ZIP"));
			Assert.Equal("R1234567.zip", Global.RetirerMot("R1234567.zip", ".ZIP"));
			Assert.Equal("R1234567", Global.RetirerMot("R1234567", ""));
		}

		[Fact]
		public void CodePostalValide_WantsLetterDigitLetterDigitLetterDigit()
		{
			// Letters may be either case; exactly six characters, with no space.
			Assert.True(Global.CodePostalValide("H2X1Y4"));
			Assert.True(Global.CodePostalValide("h2x1y4"));
			Assert.False(Global.CodePostalValide("H2X1Y"));
			Assert.False(Global.CodePostalValide("H2X 1Y4"));
			Assert.False(Global.CodePostalValide("22X1Y4"));
			Assert.False(Global.CodePostalValide("H2X1YY"));
		}

		[Fact]
		public void PatternValide_WantsOnlyDigits_WithinTheLengths()
		{
			// Both length bounds are inclusive; a space counts as a non-digit.
			Assert.True(Global.PatternValide("1234", 4, 5));
			Assert.True(Global.PatternValide("12345", 4, 5));
			Assert.False(Global.PatternValide("123", 4, 5));
			Assert.False(Global.PatternValide("123456", 4, 5));
			Assert.False(Global.PatternValide("12a4", 4, 5));
			Assert.False(Global.PatternValide(" 1234", 4, 5));
		}

		[Fact]
		public void GetTotEnvoi_AddsTheTotalsOfTheBatch_AndGetNomFichierListsTheFilesOfTheControlFile()
		{
			// Answers each message box with OK and keeps its text in Seen, which the last check
			// reads.
			using (var answers = new DialogAnswerer("OK"))
			{
				// As XmlTextWriter indents them: one element a line, its attributes on that line.
				File.WriteAllText(W.Path_("M1234567.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ns0:DEM_PAIMT xmlns:ns0=\"http://tempuri.org/DEM_PAIMT.xsd\">\r\n"
					+ "  <DP ENRG=\"1\" TOT_DEM=\"001234\" CS=\"00000\">\r\n    <ACTE CODE=\"00001\" />\r\n  </DP>\r\n"
					+ "  <DP ENRG=\"1\" TOT_DEM=\"000100\">\r\n  </DP>\r\n</ns0:DEM_PAIMT>\r\n");
				// The control file lists two batches; GetNomFichier is expected to keep every
				// NOM_FICH in document order.
				File.WriteAllText(W.Path_("FICH_CTRL.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ns0:FICH_CTRL xmlns:ns0=\"http://tempuri.org/FICH_CTRL.xsd\">\r\n"
					+ "  <FICH_DP NO_ATTES=\"1234567\" NBR_TOT_DP=\"00002\" TOT_ENVOI=\"000001334\" REMU=\"M\" NOM_FICH=\"M1234567.xml\" DEVPR=\"61234\" />\r\n"
					+ "  <FICH_DP NO_ATTES=\"7654321\" NBR_TOT_DP=\"00001\" TOT_ENVOI=\"000000010\" REMU=\"M\" NOM_FICH=\"M7654321.xml\" DEVPR=\"61234\" />\r\n"
					+ "</ns0:FICH_CTRL>\r\n");
				string nbr = null, total = null;

				Assert.True(Global.GetTotEnvoi(W.Path_("M1234567.xml"), ref nbr, ref total));
				// The batch has two DP elements whose TOT_DEM add up to 1234 + 100 = 1334,
				// zero-padded to 5 and 9 digits; these also equal the first FICH_DP's values.
				Assert.Equal(new[] { "00002", "000001334" }, new[] { nbr, total });
				Assert.True(Global.GetNomFichier(W.Path_("FICH_CTRL.xml")));
				Assert.Equal(2, Global.listeFichTransmis.Count);
				Assert.Equal("M1234567.xml M7654321.xml", Global.listeFichTransmis.get_Strings(0) + " " + Global.listeFichTransmis.get_Strings(1));

				// A missing file gives false, sets both refs to "" and shows "err. ouverture
				// fichier".
				Assert.False(Global.GetTotEnvoi(W.Path_("M0000000.xml"), ref nbr, ref total));
				Assert.Equal(new[] { "", "" }, new[] { nbr, total });
				Assert.Contains(answers.Seen, m => m.Contains("err. ouverture fichier"));
			}
		}

		[Theory]
		[InlineData("Le nom distant n'a pas pu être résolu: www", "Votre connexion Internet est inactive")]
		[InlineData("401 Access Denied, text/xml", "Votre mot de passe TIP-I est expiré ou invalide")]
		[InlineData("content type text/html, expected text/xml", "Votre mot de passe machine est expiré")]
		[InlineData("wsu:TimestampFault", "La date et l'heure de votre poste")]
		[InlineData("Document Moved", "Votre mot de passe TIP-I est invalide")]
		[InlineData("Délai d'attente dépassé", "Délai d'attente dépassé")]
		public void ChangerCodeException_TellsTheUserWhatTheExceptionMeans(string exception, string message)
		{
			// StartsWith because the message may go on; text that matches no known case comes back
			// as it is.
			Assert.StartsWith(message, Global.ChangerCodeException(exception));
		}

		[Fact]
		public void CharFR_ValiderStr_GivesThePlainLetters()
		{
			// Each accented letter becomes its plain letter in the same case and position; digits,
			// punctuation and # stay.
			Assert.Equal("AACEEEEIIOUUUYaaceeeeiiouuuy", tipi_charFR.Unit.ValiderStr("ÂÀÇÉÈÊËÎÏÔÙÛÜŸàâçéèêëîïôùüûÿ"));
			Assert.Equal("Hopital Ste-Therese, 2e etage #5", tipi_charFR.Unit.ValiderStr("Hôpital Ste-Thérèse, 2e étage #5"));
			Assert.Equal("", tipi_charFR.Unit.ValiderStr(""));
		}

		[Fact]
		public void GetDateLimiteEpuration_IsTodayLessTheDaysKept_OrKeepsAllWhenTheyAreNoNumber()
		{
			using (var main = new tipi_principale.TFormPrincipale())
			{
				// The method is private, so it is reached by reflection and must keep this name
				// and signature.
				MethodInfo limite = typeof(tipi_principale.TFormPrincipale).GetMethod("GetDateLimiteEpuration", BindingFlags.Instance | BindingFlags.NonPublic);
				Func<string, double> daysAgo = jours => (DateTime.Now - (DateTime)limite.Invoke(main, new object[] { jours })).TotalDays;

				// Small tolerances absorb the time between the call and DateTime.Now.
				Assert.InRange(daysAgo("30"), 29.99, 30.01);
				Assert.InRange(daysAgo("0"), -0.01, 0.01);
				// A value that is not a number gives a limit more than 100 years back, so no entry
				// is old enough to purge.
				Assert.True(daysAgo("trente") > 36500);
				Assert.True(daysAgo("") > 36500);
			}
		}
	}
}
