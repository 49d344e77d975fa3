// Stand-in for Microsoft WSE 1.0, Microsoft.Web.Services.WebServicesClientProtocol: only the members this program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services.Dime;

namespace Microsoft.Web.Services
{
	/// <summary>
	/// A SOAP client whose calls carry DIME attachments. A request with attachments goes out as
	/// application/dime: the SOAP envelope as the first record, then one record per attachment of
	/// RequestSoapContext, which keeps them for the next calls until cleared. A request without
	/// attachments stays plain SOAP. A DIME reply is split the same way: its envelope is read as
	/// the SOAP reply and its other records become ResponseSoapContext.Attachments.
	/// </summary>
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		public const string DimeContentType = "application/dime";
		public const string SoapEnvelopeType = "http://schemas.xmlsoap.org/soap/envelope/";

		private WebRequest Request;
		private Stream RequestStream;
		private MemoryStream Envelope;

		public SoapContext RequestSoapContext { get; } = new SoapContext();

		public SoapContext ResponseSoapContext { get; } = new SoapContext();

		protected override WebRequest GetWebRequest(Uri uri)
		{
			Envelope = null;
			Request = base.GetWebRequest(uri);
			return Request;
		}

		/// <summary>
		/// With attachments to send, the envelope is written aside; GetWebResponse then writes the
		/// DIME message to the request stream.
		/// </summary>
		protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
		{
			if (RequestSoapContext.Attachments.Count == 0)
				return base.GetWriterForMessage(message, bufferSize);
			Request.ContentType = DimeContentType;
			RequestStream = message.Stream;
			Envelope = new MemoryStream();
			return new XmlTextWriter(Envelope, new UTF8Encoding(false));
		}

		protected override WebResponse GetWebResponse(WebRequest request)
		{
			if (Envelope != null)
			{
				List<DimeAttachment> Records = new List<DimeAttachment>();
				Records.Add(new DimeAttachment(SoapEnvelopeType, TypeFormatEnum.AbsoluteUri, Envelope));
				Records.AddRange(RequestSoapContext.Attachments);
				DimeMessage.Write(RequestStream, Records);
				Envelope = null;
			}
			WebResponse Response = base.GetWebResponse(request);
			ResponseSoapContext.Clear();
			// Mono's SoapHttpClientProtocol leaves the status out of its message for a refused call;
			// the callers look for it there ("401").
			HttpWebResponse Http = Response as HttpWebResponse;
			if (Http != null && Http.StatusCode != HttpStatusCode.OK && Http.StatusCode != HttpStatusCode.InternalServerError)
				throw new WebException(string.Format("The request failed with HTTP status {0}: {1}.", (int)Http.StatusCode, Http.StatusDescription), null, WebExceptionStatus.ProtocolError, Response);
			if (Response.ContentType == null || !Response.ContentType.StartsWith(DimeContentType))
				return Response;
			List<DimeAttachment> Reply;
			using (Stream ResponseStream = Response.GetResponseStream())
				Reply = DimeMessage.Read(ResponseStream);
			Response.Close();
			ResponseSoapContext.Attachments.AddRange(Reply.GetRange(1, Reply.Count - 1));
			return new EnvelopeResponse(Reply[0].Stream);
		}

		/// <summary>
		/// The envelope record of a DIME reply, handed to the SOAP client as a plain SOAP reply.
		/// </summary>
		private class EnvelopeResponse : WebResponse
		{
			private readonly Stream Envelope;
			private readonly WebHeaderCollection EnvelopeHeaders = new WebHeaderCollection();

			public EnvelopeResponse(Stream Envelope)
			{
				this.Envelope = Envelope;
				EnvelopeHeaders[HttpResponseHeader.ContentType] = "text/xml; charset=utf-8";
			}

			public override string ContentType
			{
				get { return EnvelopeHeaders[HttpResponseHeader.ContentType]; }
				set { }
			}

			public override WebHeaderCollection Headers
			{
				get { return EnvelopeHeaders; }
			}

			public override long ContentLength
			{
				get { return Envelope.Length; }
				set { }
			}

			public override Stream GetResponseStream()
			{
				return Envelope;
			}
		}
	}
}
