// Stand-in for Borland Delphi for .NET runtime unit Borland.Vcl.IniFiles: only the members this program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Borland.Vcl.IniFiles
{
	public class Unit
	{
	}

	/// <summary>
	/// A Windows INI file: "[section]" lines, each followed by its "key=value" lines. Section and
	/// key names are matched without regard to case. Every read goes to the file and every write
	/// updates it at once; the file is created by the first write.
	/// </summary>
	public class TIniFile
	{
		private const string LineBreak = "\r\n";

		private readonly string FileName;

		public TIniFile(string FileName)
		{
			this.FileName = FileName;
		}

		/// <summary>
		/// The value of the key, or Default when the file, the section or the key is missing.
		/// </summary>
		public string ReadString(string Section, string Ident, string Default)
		{
			List<string> Lines = ReadLines();
			int Line = FindKey(Lines, FindSection(Lines, Section), Ident);
			if (Line < 0) return Default;
			return Lines[Line].Substring(Lines[Line].IndexOf('=') + 1).Trim();
		}

		/// <summary>
		/// A number: true when it is not 0. Default when the key is missing or not a number.
		/// </summary>
		public bool ReadBool(string Section, string Ident, bool Default)
		{
			int Value;
			if (!int.TryParse(ReadString(Section, Ident, ""), out Value)) return Default;
			return Value != 0;
		}

		/// <summary>
		/// Replaces the key's line, or adds it at the end of its section, or adds the section at
		/// the end of the file.
		/// </summary>
		public void WriteString(string Section, string Ident, string Value)
		{
			List<string> Lines = ReadLines();
			string Entry = Ident + "=" + Value;
			int Start = FindSection(Lines, Section);
			int Line = FindKey(Lines, Start, Ident);
			if (Line >= 0)
				Lines[Line] = Entry;
			else if (Start < 0)
			{
				Lines.Add("[" + Section + "]");
				Lines.Add(Entry);
			}
			else
			{
				int End = Start + 1;
				while (End < Lines.Count && !IsSection(Lines[End])) End++;
				while (End > Start + 1 && Lines[End - 1].Trim() == "") End--;
				Lines.Insert(End, Entry);
			}
			File.WriteAllText(FileName, string.Join(LineBreak, Lines) + LineBreak, Borland.Delphi.System.Unit.AnsiEncoding);
		}

		/// <summary>
		/// Written as 1 for true and 0 for false.
		/// </summary>
		public void WriteBool(string Section, string Ident, bool Value)
		{
			WriteString(Section, Ident, Value ? "1" : "0");
		}

		/// <summary>
		/// Nothing stays open between calls, so there is nothing to release.
		/// </summary>
		public void Free()
		{
		}

		private List<string> ReadLines()
		{
			// Not File.Exists: under MONO_IOMAP it misses a Windows path such as t:\x\y.ini that reading finds.
			try { return new List<string>(File.ReadAllLines(FileName, Borland.Delphi.System.Unit.AnsiEncoding)); }
			catch (IOException) { return new List<string>(); }
		}

		private static bool IsSection(string Line)
		{
			string Text = Line.Trim();
			return Text.StartsWith("[") && Text.EndsWith("]");
		}

		/// <summary>
		/// Index of the section's header line, -1 when there is none.
		/// </summary>
		private static int FindSection(List<string> Lines, string Section)
		{
			for (int I = 0; I < Lines.Count; I++)
			{
				string Text = Lines[I].Trim();
				if (IsSection(Text) && string.Equals(Text.Substring(1, Text.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase))
					return I;
			}
			return -1;
		}

		/// <summary>
		/// Index of the key's line in the section that starts at Start, -1 when there is none.
		/// </summary>
		private static int FindKey(List<string> Lines, int Start, string Ident)
		{
			if (Start < 0) return -1;
			for (int I = Start + 1; I < Lines.Count && !IsSection(Lines[I]); I++)
			{
				int Equal = Lines[I].IndexOf('=');
				if (Equal > 0 && string.Equals(Lines[I].Substring(0, Equal).Trim(), Ident, StringComparison.OrdinalIgnoreCase))
					return I;
			}
			return -1;
		}
	}
}
