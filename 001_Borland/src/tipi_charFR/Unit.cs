/*
 * Replaces accented French letters with plain ones. ValiderStr walks a copy of a string and swaps
 * each character through ValiderChar, which finds it in fr and returns the character at the same
 * position in std. Both strings are set in the static constructor and must stay aligned and equal
 * in length.
 */
using Borland.Vcl.SysUtils;
using System;
using System.Windows.Forms;
using Borland.Delphi;

namespace tipi_charFR
{
	public class Unit
	{
		public static readonly string fr;

		public static readonly string std;

		static Unit()
		{
			Unit.fr = " ÂÀÇÉÈÊËÎÏÔÙÛÜŸàâçéèêëîïôùüûÿ ";
			Unit.std = " AACEEEEIIOUUUYaaceeeeiiouuuy ";
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
			tipi_charFR();
		}

		/// <summary>
		/// Scans fr positions 0 to fr.Length - 2 and stops at the first match, so 'É' at position 4
		/// becomes std[4], 'E'. A character that is not found comes back unchanged.
		/// </summary>
		public static char ValiderChar(char c)
		{
			bool flag = true;
			try
			{
				bool flag1 = false;
				int num = 1;
				do
				{
					if (Unit.fr[num - 1] != c)
					{
						c = c;
					}
					else
					{
						c = Unit.std[num - 1];
						flag1 = true;
					}
					num++;
				}
				while (num != Unit.fr.Length && flag1 != flag);
			}
			catch (Exception exception)
			{
				Borland.Delphi.System.Unit.aoj = exception;
				MessageBox.Show(exception.Message);
				Borland.Delphi.System.Unit.aoj = null;
			}
			return c;
		}

		/// <summary>
		/// A null strSource throws inside the try, so a message box appears and null is returned;
		/// an empty string comes back empty.
		/// </summary>
		public static string ValiderStr(string strSource)
		{
			string str;
			try
			{
				string str1 = strSource;
				int length = strSource.Length;
				int num = 1;
				int num1 = num;
				if (length >= num1)
				{
					int num2 = length + 1;
					do
					{
						Borland.Delphi.System.Unit.apt(ref str1, num1 - 1, Unit.ValiderChar(strSource[num1 - 1]));
						num1++;
					}
					while (num1 != num2);
				}
				str = str1;
			}
			catch (Exception exception)
			{
				Borland.Delphi.System.Unit.aoj = exception;
				MessageBox.Show(exception.Message);
				Borland.Delphi.System.Unit.aoj = null;
				str = null;
			}
			return str;
		}

		public static void tipi_charFR()
		{
		}
	}
}
