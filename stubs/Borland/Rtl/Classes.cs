// Stand-in for Borland Delphi for .NET runtime unit Borland.Vcl.Classes: only the members this program calls.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Borland.Vcl.Classes
{
	public partial class Unit
	{
	}

	/// <summary>
	/// A list of strings, read from and written to text files one line per string.
	/// </summary>
	public class TStringList
	{
		/// <summary>
		/// The line break of the Windows files the lists are read from; Text and SaveToFile use it.
		/// </summary>
		private const string LineBreak = "\r\n";

		private readonly List<string> Lines = new List<string>();

		public int Count
		{
			get { return Lines.Count; }
		}

		/// <summary>
		/// Every line followed by a line break.
		/// </summary>
		public string Text
		{
			get
			{
				StringBuilder Result = new StringBuilder();
				foreach (string Line in Lines) Result.Append(Line).Append(LineBreak);
				return Result.ToString();
			}
		}

		public string get_Strings(int Index)
		{
			return Lines[Index];
		}

		public int Add(string S)
		{
			Lines.Add(S);
			return Lines.Count - 1;
		}

		public void Delete(int Index)
		{
			Lines.RemoveAt(Index);
		}

		public void Clear()
		{
			Lines.Clear();
		}

		public void Free()
		{
			Clear();
		}

		/// <summary>
		/// Replaces the list with the lines of the file: UTF-8 (the program's own logs) when the
		/// bytes are valid UTF-8, else the platform's ANSI encoding (the billing software's
		/// batches). CR LF, LF and CR all end a line.
		/// </summary>
		public void LoadFromFile(string FileName)
		{
			byte[] Bytes = File.ReadAllBytes(FileName);
			Encoding Encoding = new UTF8Encoding(false, true);
			try { Encoding.GetCharCount(Bytes); }
			catch (DecoderFallbackException) { Encoding = Borland.Delphi.System.Unit.AnsiEncoding; }
			Lines.Clear();
			using (StreamReader Reader = new StreamReader(new MemoryStream(Bytes), Encoding, true))
				for (string Line = Reader.ReadLine(); Line != null; Line = Reader.ReadLine())
					Lines.Add(Line);
		}

		public void SaveToFile(string FileName, Encoding Encoding)
		{
			File.WriteAllText(FileName, Text, Encoding);
		}
	}
}
