// Stand-in for Borland Delphi for .NET runtime unit Borland.Delphi.System: only the members this program calls.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Borland.Delphi.System
{
	/// <summary>
	/// The System unit: command line, 1-based string helpers, string/byte conversions and the
	/// current exception object. The short names (apl, apq, ...) are the ones the decompiled code
	/// calls.
	/// </summary>
	public partial class Unit
	{
		/// <summary>
		/// The current exception object, set by the exception handlers and cleared when they end.
		/// exceptObject and LastException are the same value under other names.
		/// </summary>
		public static object aoj;

		public static object exceptObject
		{
			get { return aoj; }
			set { aoj = value; }
		}

		public static object LastException
		{
			get { return aoj; }
			set { aoj = value; }
		}

		/// <summary>
		/// 0 gives the program's path, n the n-th command-line argument, "" when there is none.
		/// </summary>
		public static string ParamStr(int Index)
		{
			string[] Args = Environment.GetCommandLineArgs();
			if (Index < 0 || Index >= Args.Length) return "";
			return Args[Index];
		}

		/// <summary>
		/// 1-based position of the first occurrence of SubStr in S, 0 when absent or when SubStr is
		/// empty.
		/// </summary>
		public static int Pos(string SubStr, string S)
		{
			if (string.IsNullOrEmpty(SubStr) || S == null) return 0;
			return S.IndexOf(SubStr, StringComparison.Ordinal) + 1;
		}

		/// <summary>
		/// Ordinal comparison, null counting as "": 0 when equal, negative or positive otherwise.
		/// </summary>
		public static int apl(string S1, string S2)
		{
			return string.CompareOrdinal(S1 ?? "", S2 ?? "");
		}

		/// <summary>
		/// Copy: Count characters from the 1-based Index. An index below 1 counts as 1, an index
		/// past the end gives "", and the count is cut to what remains.
		/// </summary>
		public static string apq(string S, int Index, int Count)
		{
			if (S == null) return "";
			if (Index < 1) Index = 1;
			if (Index > S.Length || Count <= 0) return "";
			if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
			return S.Substring(Index - 1, Count);
		}

		/// <summary>
		/// Delete: removes Count characters from the 1-based Index; an index outside the string
		/// removes nothing and the count is cut to what remains.
		/// </summary>
		public static void apr(ref string S, int Index, int Count)
		{
			if (S == null || Index < 1 || Index > S.Length || Count <= 0) return;
			if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
			S = S.Remove(Index - 1, Count);
		}

		/// <summary>
		/// Sets the character at the 0-based Index of S.
		/// </summary>
		public static void apt(ref string S, int Index, char C)
		{
			char[] Chars = S.ToCharArray();
			Chars[Index] = C;
			S = new string(Chars);
		}

		/// <summary>
		/// Round: to the nearest whole number, halves to the even one.
		/// </summary>
		public static long aom(double X)
		{
			return (long)Math.Round(X);
		}

		public static string StringOfChar(char C, int Count)
		{
			return Count > 0 ? new string(C, Count) : "";
		}

		/// <summary>
		/// The ANSI code page of a French Windows, which the runtime's text files and BytesOf use.
		/// </summary>
		internal static readonly Encoding AnsiEncoding = Encoding.GetEncoding(1252);

		/// <summary>
		/// BytesOf and StringOf convert with the platform's ANSI encoding.
		/// </summary>
		public static byte[] BytesOf(string S)
		{
			return AnsiEncoding.GetBytes(S ?? "");
		}

		public static string StringOf(byte[] Bytes)
		{
			return Bytes == null ? "" : AnsiEncoding.GetString(Bytes);
		}

		/// <summary>
		/// Bytes in the platform's character size: UTF-16 where characters are two bytes wide,
		/// ANSI where they are one.
		/// </summary>
		public static byte[] PlatformBytesOf(string S)
		{
			if (Marshal.SystemDefaultCharSize > 1) return Encoding.Unicode.GetBytes(S ?? "");
			return BytesOf(S);
		}
	}

	/// <summary>
	/// Methods every object has in Delphi, called on plain .NET objects.
	/// </summary>
	public static partial class TObjectHelper
	{
		/// <summary>
		/// Releases what the object holds: a disposable object is disposed, anything else and null
		/// are left alone.
		/// </summary>
		public static void Free(object Self)
		{
			(Self as IDisposable)?.Dispose();
		}
	}

	/// <summary>
	/// A class reference (metaclass): each one names the type whose instances it stands for.
	/// </summary>
	public partial class TClass
	{
		protected RuntimeTypeHandle FInstanceTypeHandle;
	}

	/// <summary>
	/// The class-reference type the compiler derives the metaclasses of the classes from.
	/// </summary>
	public partial class g : TClass
	{
	}

	/// <summary>
	/// Base of the types that are another type under a distinct name; GetImplType of the
	/// derived type names the underlying one.
	/// </summary>
	public class TUniqueTypeModifier
	{
	}

	/// <summary>
	/// A date and time as a count of days since 1899-12-30, the fraction being the time of day.
	/// </summary>
	public struct TDateTime
	{
		private readonly double Value;

		private TDateTime(double Value)
		{
			this.Value = Value;
		}

		public static implicit operator TDateTime(DateTime D)
		{
			return new TDateTime(D.ToOADate());
		}

		public static implicit operator DateTime(TDateTime D)
		{
			return DateTime.FromOADate(D.Value);
		}

		/// <summary>
		/// The difference in days, with the fraction of a day.
		/// </summary>
		public static double operator -(TDateTime A, TDateTime B)
		{
			return A.Value - B.Value;
		}

		public static bool operator <(TDateTime A, TDateTime B)
		{
			return A.Value < B.Value;
		}

		public static bool operator >(TDateTime A, TDateTime B)
		{
			return A.Value > B.Value;
		}
	}
}
