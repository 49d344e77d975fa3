// Stand-in for Microsoft WSE 1.0, Microsoft.Web.Services.Dime.DimeAttachment and TypeFormatEnum: only the members this program calls.
using System;
using System.IO;

namespace Microsoft.Web.Services.Dime
{
	/// <summary>
	/// How a record's type is written; the numbers are the type format codes of the DIME header.
	/// </summary>
	public enum TypeFormatEnum
	{
		MediaType = 1,
		AbsoluteUri = 2
	}

	/// <summary>
	/// One payload of a DIME message: its id, its type and the bytes of its Stream.
	/// </summary>
	public class DimeAttachment
	{
		public string Id { get; set; }

		public string Type { get; private set; }

		public TypeFormatEnum TypeFormat { get; private set; }

		public Stream Stream { get; private set; }

		/// <summary>
		/// The file is read whole when the attachment is made, so the file is not held open.
		/// </summary>
		public DimeAttachment(string Type, TypeFormatEnum TypeFormat, string Path)
			: this(Type, TypeFormat, new MemoryStream(File.ReadAllBytes(Path)))
		{
		}

		public DimeAttachment(string Type, TypeFormatEnum TypeFormat, Stream Stream)
		{
			Id = "uuid:" + Guid.NewGuid().ToString();
			this.Type = Type;
			this.TypeFormat = TypeFormat;
			this.Stream = Stream;
		}
	}
}
