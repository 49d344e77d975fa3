// Stand-in for Microsoft WSE 1.0 DIME framing (Microsoft.Web.Services.Dime): writes and reads a DIME message,
// one record per payload. Also used by the RALNEVO server replacement (stubs/RalnevoServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Web.Services.Dime
{
	/// <summary>
	/// A DIME message is a run of records. Each record is a 12-byte header, then its options, id,
	/// type and data, each padded with zeros to a multiple of 4 bytes. The header holds the version
	/// (1) in the top five bits of byte 0, then the flags MB (first record), ME (last record) and CF
	/// (data continues in the next record); the type format in the top four bits of byte 1; then,
	/// big-endian, the lengths of the options and id and type (2 bytes each) and of the data (4 bytes).
	/// </summary>
	public static class DimeMessage
	{
		private const int Version = 1;
		private const int FlagMB = 4;
		private const int FlagME = 2;
		private const int FlagCF = 1;

		/// <summary>
		/// Writes the records as one message, each record whole (no chunks), with no options.
		/// </summary>
		public static void Write(Stream Output, IList<DimeAttachment> Records)
		{
			for (int i = 0; i < Records.Count; i++)
			{
				byte[] Id = Encoding.UTF8.GetBytes(Records[i].Id);
				byte[] Type = Encoding.UTF8.GetBytes(Records[i].Type);
				MemoryStream Data = new MemoryStream();
				Records[i].Stream.Position = 0;
				Records[i].Stream.CopyTo(Data);
				byte[] Header = new byte[12];
				Header[0] = (byte)((Version << 3) | (i == 0 ? FlagMB : 0) | (i == Records.Count - 1 ? FlagME : 0));
				Header[1] = (byte)((int)Records[i].TypeFormat << 4);
				PutNumber(Header, 4, 2, Id.Length);
				PutNumber(Header, 6, 2, Type.Length);
				PutNumber(Header, 8, 4, (int)Data.Length);
				Output.Write(Header, 0, Header.Length);
				WritePadded(Output, Id, Id.Length);
				WritePadded(Output, Type, Type.Length);
				WritePadded(Output, Data.GetBuffer(), (int)Data.Length);
			}
			Output.Flush();
		}

		/// <summary>
		/// Reads records up to the one flagged ME. The chunks of a record flagged CF are joined
		/// into that record's Stream, which is left at position 0.
		/// </summary>
		public static List<DimeAttachment> Read(Stream Input)
		{
			List<DimeAttachment> Records = new List<DimeAttachment>();
			MemoryStream Chunks = null;
			int Flags;
			do
			{
				byte[] Header = ReadPadded(Input, 12);
				if (Header[0] >> 3 != Version)
					throw new IOException("DIME: version " + (Header[0] >> 3) + " inconnue");
				Flags = Header[0] & 7;
				ReadPadded(Input, GetNumber(Header, 2, 2));
				string Id = Encoding.UTF8.GetString(ReadPadded(Input, GetNumber(Header, 4, 2)));
				string Type = Encoding.UTF8.GetString(ReadPadded(Input, GetNumber(Header, 6, 2)));
				byte[] Data = ReadPadded(Input, GetNumber(Header, 8, 4));
				if (Chunks == null)
				{
					Chunks = new MemoryStream();
					DimeAttachment Record = new DimeAttachment(Type, (TypeFormatEnum)(Header[1] >> 4), Chunks);
					Record.Id = Id;
					Records.Add(Record);
				}
				Chunks.Write(Data, 0, Data.Length);
				if ((Flags & FlagCF) == 0)
				{
					Chunks.Position = 0;
					Chunks = null;
				}
			}
			while ((Flags & FlagME) == 0);
			return Records;
		}

		private static void PutNumber(byte[] Header, int Offset, int Size, int Value)
		{
			for (int i = Size - 1; i >= 0; i--, Value >>= 8)
				Header[Offset + i] = (byte)Value;
		}

		private static int GetNumber(byte[] Header, int Offset, int Size)
		{
			int Value = 0;
			for (int i = 0; i < Size; i++)
				Value = (Value << 8) | Header[Offset + i];
			return Value;
		}

		private static void WritePadded(Stream Output, byte[] Bytes, int Length)
		{
			Output.Write(Bytes, 0, Length);
			Output.Write(new byte[3], 0, (4 - Length % 4) % 4);
		}

		/// <summary>
		/// Reads Length bytes and the padding after them; returns the Length bytes.
		/// </summary>
		private static byte[] ReadPadded(Stream Input, int Length)
		{
			byte[] Bytes = new byte[Length + (4 - Length % 4) % 4];
			int Done = 0;
			while (Done < Bytes.Length)
			{
				int Count = Input.Read(Bytes, Done, Bytes.Length - Done);
				if (Count <= 0)
					throw new EndOfStreamException("DIME: message tronqué");
				Done += Count;
			}
			Array.Resize(ref Bytes, Length);
			return Bytes;
		}
	}
}
