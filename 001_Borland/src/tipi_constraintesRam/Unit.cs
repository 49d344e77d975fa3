/*
 * Field-format predicates, each true when a string fits one fixed layout: its length, a letter or
 * digit at set positions, allowed leading digits, or a non-zero value. They use EstUneLettre,
 * EstUnChiffre and PatternValide from tipi_global, whose class constructor is run first. They use
 * apl, whose result 0 the checks treat as equal. None of them keeps state.
 */
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using System;
using Borland.Delphi;

namespace tipi_constraintesRam
{
	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
			tipi_constraintesRam();
		}

		/// <summary>
		/// Pos searches for the upper-cased input inside "FHM", so any substring passes: "f" and
		/// "M", but also "FH".
		/// </summary>
		public static bool EstUnSexe(string leSexe)
		{
			return Borland.Delphi.System.Unit.Pos(Borland.Vcl.SysUtils.Unit.UpperCase(leSexe), "FHM") > 0;
		}

		/// <summary>
		/// Same substring test against "1234": "3" and "23" pass, while "5" and "13" fail.
		/// </summary>
		public static bool EstUnPlage(string lePlage)
		{
			return Borland.Delphi.System.Unit.Pos(Borland.Vcl.SysUtils.Unit.UpperCase(lePlage), "1234") > 0;
		}

		/// <summary>
		/// Needs exactly six characters alternating letter and digit from position 1, as in
		/// "A1B2C3". A null value counts as length 0 and fails.
		/// </summary>
		public static bool EstUnCodePostal(string LeCodePostal)
		{
			bool flag = true;
			if ((LeCodePostal?.Length ?? 0) != 6)
			{
				flag = false;
			}
			else
			{
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(LeCodePostal, 1, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(LeCodePostal, 2, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(LeCodePostal, 3, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(LeCodePostal, 4, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(LeCodePostal, 5, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(LeCodePostal, 6, 1)))
				{
					flag = false;
				}
			}
			return flag;
		}

		/// <summary>
		/// Needs twelve characters: letters at 1–3, a letter or '*' at 4, digits at 5–10, a digit
		/// or letter at 11 and a digit at 12. "ABC*12345671" passes. Position 4 is read again with
		/// Substring(3, 1), the zero-based index of the same character.
		/// </summary>
		public static bool EstUnNam(string leNam)
		{
			bool flag = true;
			if ((leNam?.Length ?? 0) != 12)
			{
				flag = false;
			}
			else
			{
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(leNam, 1, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(leNam, 2, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(leNam, 3, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(leNam, 4, 1)) && Borland.Delphi.System.Unit.apl(leNam.Substring(3, 1), "*") != 0)
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 5, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 6, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 7, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 8, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 9, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 10, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 11, 1)) && !tipi_global.Unit.EstUneLettre(Borland.Delphi.System.Unit.apq(leNam, 11, 1)))
				{
					flag = false;
				}
				if (!tipi_global.Unit.EstUnChiffre(Borland.Delphi.System.Unit.apq(leNam, 12, 1)))
				{
					flag = false;
				}
			}
			return flag;
		}

		/// <summary>
		/// Passes only when EstUnReferant accepts the value and its first character is '1' or '6'.
		/// </summary>
		public static bool EstUneLicence(string laLicence)
		{
			bool flag = true;
			if (Unit.EstUnReferant(laLicence))
			{
				if (Borland.Delphi.System.Unit.apl(laLicence.Substring(0, 1), "1") != 0 && Borland.Delphi.System.Unit.apl(laLicence.Substring(0, 1), "6") != 0)
				{
					flag = false;
				}
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// PatternValide is called with both bounds at 6, and "000000" is refused. AttesValide,
		/// NceValide and ModifValide apply the same rule for 7, 4 and 3 characters.
		/// </summary>
		public static bool EstUnReferant(string leReferant)
		{
			bool flag = true;
			if (!tipi_global.Unit.PatternValide(leReferant, 6, 6) || Borland.Delphi.System.Unit.apl(leReferant, "000000") == 0)
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// The value must pass PatternValide with 5 characters. A first character of '1' needs a
		/// second of '6' or '8'. A first of '6' or '8' refuses a second of 0, 7, 8 or 9. Any other
		/// first character fails, so "16…" and "62…" pass while "17…" and "68…" fail.
		/// </summary>
		public static bool EstUneAgence(string lAgence)
		{
			bool flag = true;
			if (tipi_global.Unit.PatternValide(lAgence, 5, 5))
			{
				string str = lAgence.Substring(0, 1);
				string str1 = lAgence.Substring(1, 1);
				if (Borland.Delphi.System.Unit.apl(str, "1") == 0)
				{
					if (Borland.Delphi.System.Unit.apl(str1, "6") != 0 && Borland.Delphi.System.Unit.apl(str1, "8") != 0)
					{
						flag = false;
					}
				}
				else if (Borland.Delphi.System.Unit.apl(str, "6") == 0 || Borland.Delphi.System.Unit.apl(str, "8") == 0)
				{
					if (Borland.Delphi.System.Unit.apl(str1, "0") == 0 || Borland.Delphi.System.Unit.apl(str1, "7") == 0 || Borland.Delphi.System.Unit.apl(str1, "8") == 0 || Borland.Delphi.System.Unit.apl(str1, "9") == 0)
					{
						flag = false;
					}
				}
				else
				{
					flag = false;
				}
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Compares the trimmed value with valeur; a null leChn throws instead of returning false.
		/// </summary>
		public static bool ChnValide(string leChn, string valeur)
		{
			bool flag = true;
			if (Borland.Delphi.System.Unit.apl(leChn.Trim(), valeur) != 0)
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// ChnValide with the fixed value "2", so " 2 " passes.
		/// </summary>
		public static bool EnrgValide(string lEnrg)
		{
			bool flag = true;
			if (Borland.Delphi.System.Unit.apl(lEnrg.Trim(), "2") != 0)
			{
				flag = false;
			}
			return flag;
		}

		public static bool AttesValide(string lAttes)
		{
			bool flag = true;
			if (!tipi_global.Unit.PatternValide(lAttes, 7, 7) || Borland.Delphi.System.Unit.apl(lAttes, "0000000") == 0)
			{
				flag = false;
			}
			return flag;
		}

		public static bool NceValide(string leNce)
		{
			bool flag = true;
			if (!tipi_global.Unit.PatternValide(leNce, 4, 4) || Borland.Delphi.System.Unit.apl(leNce, "0000") == 0)
			{
				flag = false;
			}
			return flag;
		}

		public static bool ModifValide(string leModif)
		{
			bool flag = true;
			if (!tipi_global.Unit.PatternValide(leModif, 3, 3) || Borland.Delphi.System.Unit.apl(leModif, "000") == 0)
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// With acceptZero set, PatternValide(monChamp, min, max) alone decides. Otherwise str,
		/// nine zeros, is cut with apq according to max, and a value equal to that result is also
		/// refused.
		/// </summary>
		public static bool ChampValide(string monChamp, int min, int max, bool acceptZero)
		{
			bool flag = true;
			string str = "000000000";
			if (acceptZero)
			{
				if (!tipi_global.Unit.PatternValide(monChamp, min, max))
				{
					flag = false;
				}
			}
			else
			{
				str = Borland.Delphi.System.Unit.apq(str, 0, max);
				if (!tipi_global.Unit.PatternValide(monChamp, min, max) || Borland.Delphi.System.Unit.apl(monChamp, str) == 0)
				{
					flag = false;
				}
			}
			return flag;
		}

		public static void tipi_constraintesRam()
		{
		}
	}
}
