using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Borland.Vcl.Classes;
using Xunit;

namespace CyberRalnevo.Tests
{
	/// <summary>
	/// A workspace whose settings the program has loaded in this process, with the batch files a
	/// test writes in its RALNEVO folder.
	/// </summary>
	public abstract class EnProcessus : IDisposable
	{
		protected readonly Workspace W;
		private readonly string avant = Environment.CurrentDirectory;

		protected EnProcessus(string extraIni = "")
		{
			W = new Workspace(extraIni);
			Environment.CurrentDirectory = W.Dir;
			tipi_global.Unit.ChargerLesParametres();
		}

		/// <summary>
		/// A fixed-width line of the given length, blank but for the fields given as pairs of a
		/// zero-based position and a text.
		/// </summary>
		protected static string Ligne(int longueur, params object[] champs)
		{
			char[] c = new string(' ', longueur).ToCharArray();
			for (int i = 0; i < champs.Length; i += 2)
				((string)champs[i + 1]).CopyTo(0, c, (int)champs[i], ((string)champs[i + 1]).Length);
			return new string(c);
		}

		/// <summary>
		/// A physicians' claim line for lot 1234567 of agency 61234 that passes every check, with
		/// other fields laid over it.
		/// </summary>
		protected static string LigneRam(params object[] champs)
		{
			return Ligne(648, new object[] { 0, "042", 5, "61234", 10, "1234567", 18, "0001", 22, "ABCD12345678",
				34, "JEAN", 54, "TREMBLAY", 90, "19600101", 98, "H", 159, "H2X1Y4", 165, "123456", 188, "00000",
				240, "240101", 246, "1", 247, "00123", 252, "1", 416, "001500" }.Concat(champs).ToArray());
		}

		protected string Ecrire(string nom, params string[] lignes)
		{
			string p = Path.Combine(W.Ralnevo, nom);
			File.WriteAllText(p, string.Join("\r\n", lignes) + "\r\n", Encoding.GetEncoding(1252));
			return p;
		}

		protected bool Existe(string nom) { return File.Exists(Path.Combine(W.Ralnevo, nom)); }

		/// <summary>What choosing the menu item or button whose Click handler is named does.</summary>
		protected static void Menu(System.Windows.Forms.Form form, string handler)
		{
			form.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = avant;
			W.Dispose();
		}
	}

	/// <summary>
	/// The XML that the send jobs (5, 6, 7) make from the batch files: tipi_fichiers.ZipperXML
	/// converts the listed batches, writes FICH_CTRL.xml and zips them all into E&lt;lot&gt;.zip.
	/// </summary>
	public class XmlTests : EnProcessus
	{
		/// <summary>How many messages zipping shows (none, unless a test expects some), and what they said.</summary>
		private int Attendus;
		private string[] Vus;

		private string Zipper(char prog, params string[] lots)
		{
			var liste = new TStringList();
			foreach (string l in lots) liste.Add(l);
			string zip = "";
			using (var d = new DialogAnswerer("OK"))
			{
				Assert.True(tipi_fichiers.Unit.ZipperXML(ref zip, ref prog, ref liste), string.Join(" / ", d.Seen));
				Assert.Equal(Attendus, d.Seen.Count);
				Vus = d.Seen.ToArray();
			}
			Assert.Empty(Directory.GetFiles(W.Ralnevo, "*.xml"));
			return zip;
		}

		private XElement Lire(string zip, string entree)
		{
			using (ZipArchive a = ZipFile.OpenRead(Path.Combine(W.Ralnevo, Path.GetFileName(zip.Replace('\\', '/')))))
			using (Stream s = a.GetEntry(entree).Open())
				return XDocument.Load(s).Root;
		}

		private static string A(XElement e, string nom) { return (string)e.Attribute(nom); }

		[Fact]
		public void Ram_devient_DP_MED_et_FICH_CTRL_totalise_ses_TOT_DEM()
		{
			tipi_global.Unit.ParmCbCPvalide = true;
			// A line with a blank code is left out; one whose trailing blanks were stripped is read as blanks.
			Ecrire("1234567.RAM",
				LigneRam(184, "401 "),
				LigneRam(0, "  "),
				LigneRam(22, "XYZW87654321", 98, "F", 159, "H2X 1Y", 184, "4019", 265, "240102", 271, "2", 272, "00456", 277, "2", 416, "      ").TrimEnd());
			Ecrire("1234567.req", "1234567");

			string zip = Zipper('M', "1234567.RAM");

			Assert.EndsWith("E1234567.zip", zip);
			XElement racine = Lire(zip, "M1234567.xml");
			Assert.Equal("{http://tempuri.org/DP_MED.xsd}DP_RACIN", racine.Name.ToString());
			XElement[] dp = racine.Elements("DP").ToArray();
			Assert.Equal(2, dp.Length);
			Assert.Equal(new[] { "04", "2", "61234", "123456", "1234567", "0001", "4019", "001500" },
				new[] { "CHN", "ENRG", "TRNSM", "DISP", "ATTES", "NCE", "DIAGN", "TOT_DEM" }.Select(n => A(dp[0], n)));
			Assert.Equal("4019", A(dp[1], "DIAGN"));
			Assert.Equal("000000", A(dp[1], "TOT_DEM"));
			XElement p0 = dp[0].Element("PERS_ASSU"), p1 = dp[1].Element("PERS_ASSU");
			Assert.Equal(new[] { "ABCD12345678", "M", "H2X1Y4" }, new[] { A(p0, "NAM"), A(p0, "SEXE"), A(p0, "CP") });
			// An invalid postal code is left out when the option says so.
			Assert.Equal(new[] { "XYZW87654321", "F", null }, new[] { A(p1, "NAM"), A(p1, "SEXE"), A(p1, "CP") });
			Assert.Single(dp[0].Elements("ACTE"));
			Assert.Equal(new[] { "240101", "240102" }, dp[1].Elements("ACTE").Select(e => A(e, "DAT")));
			Assert.Equal("00456", A(dp[1].Elements("ACTE").Last(), "ACTE"));

			XElement fich = Lire(zip, "FICH_CTRL.xml").Element("FICH_DP");
			Assert.Equal(new[] { "1234567", "00002", "000001500", "M", "M1234567.xml", "61234" },
				new[] { "NO_ATTES", "NBR_TOT_DP", "TOT_ENVOI", "REMU", "NOM_FICH", "DEVPR" }.Select(n => A(fich, n)));
			Assert.True(Existe("1234567.RAM.bkp") && Existe("1234567.req.bkp") && !Existe("1234567.RAM"));
		}

		[Fact]
		public void Dnt_devient_DP_DENTI_et_FICH_CTRL_garde_compte_et_total_a_leur_place()
		{
			string dnt = Ligne(712, 0, "042", 10, "7654321", 18, "0002", 22, "ABCD12345678", 90, "00000000", 165, "812345",
				188, "00000", 240, "12345", 245, "7 ", 247, "MO", 249, "1", 254, "05", 256, "004500", 416, "004500", 700, "A12345");
			// A record with a blank code is left out; a blank unit writes no UNIT.
			Ecrire("7654321.DNT", dnt, dnt.Remove(0, 2).Insert(0, "  "), dnt.Remove(416, 6).Insert(416, "000250").Remove(254, 2).Insert(254, "  "));
			Ecrire("7654321.req", "7654321");
			// A batch whose request holds no attestation is left out of the control file.
			Ecrire("1111111.DNT", dnt.Remove(10, 7).Insert(10, "1111111"));
			Ecrire("1111111.req");

			string zip = Zipper('D', "7654321.DNT", "1111111.DNT");

			XElement racine = Lire(zip, "D7654321.xml");
			Assert.Equal("{http://tempuri.org/DP_DENTI.xsd}DP_RACIN", racine.Name.ToString());
			XElement dp = racine.Elements("DP").First();
			Assert.Equal(2, racine.Elements("DP").Count());
			Assert.Equal(new[] { "04", "61234", "812345", "7654321", "A12345" }, new[] { "CHN", "TRNSM", "DISP", "ATTES", "AUTOR" }.Select(n => A(dp, n)));
			Assert.Null(A(dp.Element("PERS_ASSU"), "NAISS"));
			XElement acte = dp.Element("ACTE");
			Assert.Equal(new[] { "12345", "07", "MO", "1", "005", "004500" }, new[] { "ACTE", "DENT", "SURF", "ROLE", "UNIT", "MNT" }.Select(n => A(acte, n)));
			Assert.Null(A(racine.Elements("DP").Last().Element("ACTE"), "UNIT"));

			XElement fich = Lire(zip, "FICH_CTRL.xml").Elements("FICH_DP").Single();
			Assert.True(Existe("1111111.req"));
			Assert.Equal(new[] { "7654321", "00002", "000004750", "D", "D7654321.xml" },
				new[] { "NO_ATTES", "NBR_TOT_DP", "TOT_ENVOI", "REMU", "NOM_FICH" }.Select(n => A(fich, n)));
		}

		/// <summary>
		/// A .vac or .sal names its data file at offset 22; the data file's first letter gives the
		/// form (X, H or S) and what adds to its total.
		/// </summary>
		private void Lot(string attes, string donnees, string ext)
		{
			Ecrire(attes + ext, Ligne(30, 0, attes, 8, "00001", 22, donnees.Substring(0, 8)));
		}

		[Fact]
		public void Vac_X_et_H_deviennent_DP_RMX_et_DP_VACAT_avec_leurs_totaux_et_sans_lot_dont_le_fichier_manque()
		{
			Lot("1234567", "X1234567.dat", ".vac");
			Ecrire("X1234567.dat", Ligne(1620, 0, "042", 9, "1234567", 16, "0001", 20, "1234567", 35, "00000", 40, "URGENCE",
				113, "20240101", 121, "01", 129, "01", 131, "ABC", 139, "0007", 143, "02", 145, "DEF", 153, "0003", 1353, "00750", 1358, "002"));
			Lot("7654321", "H7654321", ".vac");
			Ecrire("H7654321", Ligne(1254, 0, "042", 9, "7654321", 40, "20240101", 63, "20240102", 73, "N P ", 81, "GHI", 89, "0004",
				933, "00100", 1138, "MONTREAL", 1153, "QUEBEC", 1191, "0020"));
			Lot("1111111", "X1111111", ".vac");
			// Too short for its form: the error is shown, and the other batches are still sent.
			Lot("2222222", "X2222222", ".vac");
			Ecrire("X2222222", Ligne(200, 0, "042", 9, "2222222"));
			Attendus = 1;

			string zip = Zipper('V', "1234567.vac", "2222222.vac", "1111111.vac", "7654321.vac");

			Assert.EndsWith("E1234567.zip", zip);
			XElement x = Lire(zip, "X1234567.xml");
			Assert.Equal("{http://tempuri.org/DP_RMX.xsd}DP_RACIN", x.Name.ToString());
			XElement q = x.Element("DP").Element("QTIEM");
			Assert.Equal(new[] { "URGENCE", "00750" }, new[] { A(x.Element("DP"), "DEPT"), A(x.Element("DP"), "TOT_HRE") });
			Assert.Equal(new[] { "ABC", "DEF" }, q.Elements("ACTIV").Select(e => A(e, "NAT")));
			XElement h = Lire(zip, "H7654321.xml");
			Assert.Equal("{http://tempuri.org/DP_VACAT.xsd}DP_RACIN", h.Name.ToString());
			XElement qh = h.Element("DP").Element("QTIEM");
			Assert.Equal(new[] { "N", null, "P", "GHI" }, new[] { A(qh, "NUIT"), A(qh, "AM"), A(qh, "PM"), A(qh.Element("ACTIV"), "NAT") });
			Assert.Equal("QUEBEC", A(h.Element("DP").Element("DEPLA"), "LIEU_ARRIV"));

			Assert.StartsWith("Erreur (CreerXml): ", Vus[0]);
			// Per diems add nothing; travel hours add to the hours.
			var fich = Lire(zip, "FICH_CTRL.xml").Elements("FICH_DP").ToArray();
			Assert.Equal(new[] { "X1234567.xml 000000750 X", "H7654321.xml 000000120 H" },
				fich.Select(f => A(f, "NOM_FICH") + " " + A(f, "TOT_ENVOI") + " " + A(f, "REMU")));
			Assert.True(Existe("1111111.vac") && Existe("1234567.vac.bkp") && Existe("X1234567.dat.bkp") && Existe("H7654321.bkp"));
		}

		[Fact]
		public void Sal_devient_DP_SAL_dont_le_total_compte_conges_heures_supp_et_conge_prolonge()
		{
			Lot("2222222", "S2222222", ".sal");
			Ecrire("S2222222", Ligne(1176, 0, "042", 9, "2222222", 62, "20240101", 70, "A", 78, "JKL", 86, "0008",
				111, "20240102", 155, "01", 157, "001", 797, "00035", 802, "002", 807, "0004", 876, "0003",
				1018, "20240201", 1026, "20240202", 1034, "02", 1036, "002"));

			string zip = Zipper('S', "2222222.sal");

			XElement s = Lire(zip, "S2222222.xml");
			Assert.Equal("{http://tempuri.org/DP_SAL.xsd}DP_RACIN", s.Name.ToString());
			XElement[] q = s.Element("DP").Elements("QTIEM").ToArray();
			Assert.Equal(new[] { "A", "JKL" }, new[] { A(q[0], "AM"), A(q[0].Element("ACTIV"), "NAT") });
			Assert.Equal("01", A(q[1].Element("CONGE"), "CONGE"));
			Assert.Equal("0004", A(s.Element("DP").Element("HRE_SUPP"), "NBR_HRE"));
			Assert.Equal("002", A(s.Element("DP").Element("CONGE_PROL"), "NBR_JR"));
			// 35 hours + 2 leave days x 7 + 3 hours given back + 4 overtime + 2 extended days x 700.
			XElement fich = Lire(zip, "FICH_CTRL.xml").Element("FICH_DP");
			Assert.Equal(new[] { "2222222", "00001", "000001456", "S", "S2222222.xml" },
				new[] { "NO_ATTES", "NBR_TOT_DP", "TOT_ENVOI", "REMU", "NOM_FICH" }.Select(n => A(fich, n)));
		}
	}
}
