// Stand-in for Microsoft WSE 1.0, Microsoft.Web.Services.SoapContext: only the members this program calls.
using System.Collections.Generic;
using Microsoft.Web.Services.Dime;

namespace Microsoft.Web.Services
{
	/// <summary>
	/// What travels beside the SOAP envelope of one request or one response: its DIME attachments.
	/// </summary>
	public class SoapContext
	{
		public List<DimeAttachment> Attachments { get; } = new List<DimeAttachment>();

		public void Clear()
		{
			Attachments.Clear();
		}
	}
}
