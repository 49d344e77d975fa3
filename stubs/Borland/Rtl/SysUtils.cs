// Stand-in for Borland Delphi for .NET runtime unit Borland.Vcl.SysUtils: only the members this program calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Media;
using System.Text;
using System.Text.RegularExpressions;
using Borland.Delphi.System;

namespace Borland.Vcl.SysUtils
{
	[Flags]
	public enum TReplaceFlags
	{
		rfReplaceAll = 1
	}

	/// <summary>
	/// The SysUtils unit: Delphi's Format, string and file-name helpers, directory search and
	/// date conversions.
	/// </summary>
	public partial class Unit
	{
		public const int faAnyFile = 0x3F;

		/// <summary>
		/// The date format and separator the date conversions use. They start as the Quebec
		/// (fr-CA) regional settings the program was written for, year-month-day.
		/// </summary>
		public static string ShortDateFormat = "yyyy-mm-dd";
		public static string DateSeparator = "-";

		private const string LongTimeFormat = "hh:nn:ss";
		private const int ERROR_FILE_NOT_FOUND = 2;
		private const int ERROR_PATH_NOT_FOUND = 3;
		private const int ERROR_NO_MORE_FILES = 18;
		private const int ExcludableAttributes = 0x1E;

		private static readonly Regex FormatSpec = new Regex(@"%(-?)(\d*)(?:\.(\d+))?(.)");
		private static readonly Dictionary<int, IEnumerator<FileSystemInfo>> Searches = new Dictionary<int, IEnumerator<FileSystemInfo>>();
		private static int LastFindHandle;

		/// <summary>
		/// Delphi's Format: each "%[-][width][.prec]type" takes the next argument. %s writes a
		/// string cut to prec characters, %d an integer with at least prec digits (zero-padded);
		/// both are then padded with spaces to width, on the left unless "-" asks for the right.
		/// "%%" writes "%".
		/// </summary>
		public static string Format(string Fmt, object[] Args)
		{
			int Next = 0;
			return FormatSpec.Replace(Fmt, delegate(Match M)
			{
				char Kind = char.ToLowerInvariant(M.Groups[4].Value[0]);
				if (Kind == '%') return "%";
				if (Args == null || Next >= Args.Length) throw new FormatException("Format '" + Fmt + "' invalid or incompatible with argument");
				object Arg = Args[Next++];
				int Prec = M.Groups[3].Value == "" ? -1 : int.Parse(M.Groups[3].Value);
				string Text;
				if (Kind == 's')
				{
					Text = Convert.ToString(Arg, CultureInfo.CurrentCulture);
					if (Prec >= 0 && Text.Length > Prec) Text = Text.Substring(0, Prec);
				}
				else if (Kind == 'd')
				{
					long N = Convert.ToInt64(Arg);
					Text = (N < 0 ? -N : N).ToString(CultureInfo.InvariantCulture);
					if (Prec >= 0) Text = Text.PadLeft(Prec, '0');
					if (N < 0) Text = "-" + Text;
				}
				else throw new FormatException("Format '" + Fmt + "' invalid or incompatible with argument");
				int Width = M.Groups[2].Value == "" ? 0 : int.Parse(M.Groups[2].Value);
				return M.Groups[1].Value == "-" ? Text.PadRight(Width) : Text.PadLeft(Width);
			});
		}

		/// <summary>
		/// Replaces the first occurrence of OldPattern, or all of them with rfReplaceAll
		/// (case-sensitive).
		/// </summary>
		public static string StringReplace(string S, string OldPattern, string NewPattern, TReplaceFlags Flags)
		{
			if (string.IsNullOrEmpty(S) || string.IsNullOrEmpty(OldPattern)) return S ?? "";
			if ((Flags & TReplaceFlags.rfReplaceAll) != 0) return S.Replace(OldPattern, NewPattern ?? "");
			int I = S.IndexOf(OldPattern, StringComparison.Ordinal);
			return I < 0 ? S : S.Substring(0, I) + NewPattern + S.Substring(I + OldPattern.Length);
		}

		/// <summary>
		/// Removes spaces and control characters from both ends.
		/// </summary>
		public static string Trim(string S)
		{
			if (S == null) return "";
			int Start = 0, End = S.Length - 1;
			while (Start <= End && S[Start] <= ' ') Start++;
			while (End >= Start && S[End] <= ' ') End--;
			return S.Substring(Start, End - Start + 1);
		}

		public static string UpperCase(string S)
		{
			return (S ?? "").ToUpperInvariant();
		}

		/// <summary>
		/// Reads a decimal integer; anything else throws.
		/// </summary>
		public static int StrToInt(string S)
		{
			return int.Parse(S, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		public static string FloatToStr(double Value)
		{
			return Value.ToString("G15", CultureInfo.CurrentCulture);
		}

		public static void Beep()
		{
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// True only for an existing file, not a folder.
		/// </summary>
		public static bool FileExists(string FileName)
		{
			return File.Exists(FileName);
		}

		/// <summary>
		/// The file-name helpers split at the last "\", "/" or ":". ExtractFilePath keeps the
		/// separator, ExtractFileDir drops it; ExtractFileExt starts with the dot, "" without one.
		/// </summary>
		public static string ExtractFileName(string FileName)
		{
			return (FileName ?? "").Substring(LastDelimiter(FileName) + 1);
		}

		public static string ExtractFilePath(string FileName)
		{
			return (FileName ?? "").Substring(0, LastDelimiter(FileName) + 1);
		}

		public static string ExtractFileDir(string FileName)
		{
			int I = LastDelimiter(FileName);
			return I < 0 ? "" : FileName.Substring(0, I);
		}

		public static string ExtractFileExt(string FileName)
		{
			string Name = ExtractFileName(FileName);
			int I = Name.LastIndexOf('.');
			return I < 0 ? "" : Name.Substring(I);
		}

		private static int LastDelimiter(string FileName)
		{
			return (FileName ?? "").LastIndexOfAny(new char[] { '\\', '/', ':' });
		}

		/// <summary>
		/// Starts a search of the folder and wildcard pattern in Path ("*" any run, "?" any one
		/// character, case-insensitive). Entries with a hidden, system, volume or folder attribute
		/// that Attr does not include are skipped. Returns 0 and fills F with the first entry, or
		/// an error code when nothing matches; FindNext gives the next entry, FindClose ends the
		/// search.
		/// </summary>
		public static int FindFirst(string Path, int Attr, ref TSearchRec F)
		{
			string Dir = ExtractFileDir(Path);
			if (Dir == "") Dir = ".";
			string Pattern = ExtractFileName(Path);
			if (!Directory.Exists(Dir)) return ERROR_PATH_NOT_FOUND;
			Regex Match = Pattern == "*.*" ? new Regex("") : new Regex("^" + Regex.Escape(Pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
			int Excluded = ~Attr & ExcludableAttributes;
			IEnumerable<FileSystemInfo> Entries = new DirectoryInfo(Dir).EnumerateFileSystemInfos();
			F.ExcludeAttr = Excluded;
			F.FindHandle = ++LastFindHandle;
			Searches[F.FindHandle] = Filter(Entries, Match, Excluded).GetEnumerator();
			return FindNext(ref F) == 0 ? 0 : ERROR_FILE_NOT_FOUND;
		}

		private static IEnumerable<FileSystemInfo> Filter(IEnumerable<FileSystemInfo> Entries, Regex Match, int Excluded)
		{
			foreach (FileSystemInfo Entry in Entries)
				if (Match.IsMatch(Entry.Name) && ((int)Entry.Attributes & Excluded) == 0)
					yield return Entry;
		}

		public static int FindNext(ref TSearchRec F)
		{
			IEnumerator<FileSystemInfo> Search;
			if (!Searches.TryGetValue(F.FindHandle, out Search) || !Search.MoveNext()) return ERROR_NO_MORE_FILES;
			FileSystemInfo Entry = Search.Current;
			F.Name = Entry.Name;
			F.Attr = (int)Entry.Attributes & faAnyFile;
			F.Size = Entry is FileInfo ? (int)((FileInfo)Entry).Length : 0;
			F.Time = DateTimeToFileDate(Entry.LastWriteTime);
			return 0;
		}

		public static void FindClose(ref TSearchRec F)
		{
			IEnumerator<FileSystemInfo> Search;
			if (Searches.TryGetValue(F.FindHandle, out Search)) Search.Dispose();
			Searches.Remove(F.FindHandle);
			F.FindHandle = 0;
		}

		/// <summary>
		/// A file date packs the local time as bits: seconds/2 (0-4), minutes (5-10), hours
		/// (11-15), day (16-20), month (21-24) and years since 1980 (25-31).
		/// </summary>
		private static int DateTimeToFileDate(DateTime D)
		{
			return (D.Year - 1980) << 25 | D.Month << 21 | D.Day << 16 | D.Hour << 11 | D.Minute << 5 | D.Second / 2;
		}

		public static TDateTime FileDateToDateTime(int FileDate)
		{
			return new DateTime((FileDate >> 25 & 0x7F) + 1980, FileDate >> 21 & 0xF, FileDate >> 16 & 0x1F,
				FileDate >> 11 & 0x1F, FileDate >> 5 & 0x3F, (FileDate & 0x1F) * 2);
		}

		public static TDateTime Now()
		{
			return DateTime.Now;
		}

		public static string DateToStr(TDateTime D)
		{
			return FormatDateTime(ShortDateFormat, D);
		}

		public static string TimeToStr(TDateTime D)
		{
			return FormatDateTime(LongTimeFormat, D);
		}

		/// <summary>
		/// Writes D by a Delphi date format, letters in either case: y/yy two-digit year, yyy or
		/// more four digits, m/mm month, d/dd day, h/hh hour, n/nn minute, s/ss second (one letter
		/// without zero, two with), "/" the DateSeparator; anything else is copied.
		/// </summary>
		public static string FormatDateTime(string Format, TDateTime D)
		{
			DateTime T = D;
			StringBuilder Result = new StringBuilder();
			for (int I = 0; I < Format.Length;)
			{
				char C = char.ToLowerInvariant(Format[I]);
				int Run = 1;
				while (I + Run < Format.Length && char.ToLowerInvariant(Format[I + Run]) == C) Run++;
				int Field;
				switch (C)
				{
					case 'y': Result.Append(Run <= 2 ? (T.Year % 100).ToString("00") : T.Year.ToString("0000")); I += Run; continue;
					case 'm': Field = T.Month; break;
					case 'd': Field = T.Day; break;
					case 'h': Field = T.Hour; break;
					case 'n': Field = T.Minute; break;
					case 's': Field = T.Second; break;
					case '/': Result.Append(DateSeparator); I++; continue;
					default: Result.Append(Format[I]); I++; continue;
				}
				Result.Append(Run == 1 ? Field.ToString() : Field.ToString("00"));
				I += Run;
			}
			return Result.ToString();
		}

		/// <summary>
		/// Reads a date as three numbers split by DateSeparator, in the order year, month and day
		/// take in ShortDateFormat. Throws when the text is not such a date.
		/// </summary>
		public static TDateTime StrToDate(string S)
		{
			DateTime D;
			if (!TryStrToDate(S, out D)) throw new FormatException("'" + S + "' is not a valid date");
			return D;
		}

		/// <summary>
		/// A date as StrToDate reads it, optionally followed by a space and a time h:n or h:n:s.
		/// </summary>
		public static bool TryStrToDateTime(string S, out TDateTime Value)
		{
			Value = default(TDateTime);
			string[] Parts = Trim(S).Split(new char[] { ' ' }, 2);
			DateTime D;
			if (!TryStrToDate(Parts[0], out D)) return false;
			if (Parts.Length == 2)
			{
				string[] Time = Trim(Parts[1]).Split(':');
				int H, N, Sec = 0;
				if (Time.Length < 2 || Time.Length > 3 || !int.TryParse(Time[0], out H) || !int.TryParse(Time[1], out N)
					|| (Time.Length == 3 && !int.TryParse(Time[2], out Sec)) || H > 23 || N > 59 || Sec > 59 || H < 0 || N < 0 || Sec < 0)
					return false;
				D = D.Add(new TimeSpan(H, N, Sec));
			}
			Value = D;
			return true;
		}

		private static bool TryStrToDate(string S, out DateTime D)
		{
			D = default(DateTime);
			string[] Numbers = Trim(S).Split(new string[] { DateSeparator }, StringSplitOptions.None);
			string Order = ShortDateFormat.ToLowerInvariant();
			int Y, M, Day;
			if (Numbers.Length != 3
				|| !int.TryParse(Numbers[Rank(Order, 'y')], NumberStyles.None, CultureInfo.InvariantCulture, out Y)
				|| !int.TryParse(Numbers[Rank(Order, 'm')], NumberStyles.None, CultureInfo.InvariantCulture, out M)
				|| !int.TryParse(Numbers[Rank(Order, 'd')], NumberStyles.None, CultureInfo.InvariantCulture, out Day)
				|| Y < 1 || Y > 9999 || M < 1 || M > 12 || Day < 1 || Day > DateTime.DaysInMonth(Y, M))
				return false;
			D = new DateTime(Y, M, Day);
			return true;
		}

		/// <summary>
		/// Where the field Letter comes among year, month and day in the format: 0, 1 or 2.
		/// </summary>
		private static int Rank(string Order, char Letter)
		{
			int Rank = 0;
			foreach (char Other in "ymd")
				if (Other != Letter && Order.IndexOf(Other) < Order.IndexOf(Letter)) Rank++;
			return Rank;
		}
	}
}
