// A plain stand-in for the RALNEVO exchange and sign-in server, not the real one: it answers on localhost the
// SOAP calls of CyberRALNEVO's five web references (upload DestinataireDP, downloads DestinataireFichierErreur and
// DestinataireEtatCompte, GenererIdMachine, ActiverIdMachine) and keeps its state in a data folder.
// Start: mono RalnevoServer.exe <data folder> [port]   (port 8765 by default)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Microsoft.Web.Services;
using Microsoft.Web.Services.Dime;

namespace RalnevoServer
{
	/// <summary>
	/// One SOAP call: what came in (operation, parameters, EnteteRALNEVO header, attachments) and
	/// what goes back (parameters in the order of the proxy's ref parameters, the header, an
	/// attachment).
	/// </summary>
	public class Appel
	{
		public string Service;
		public string Operation;
		public Dictionary<string, string> Entrees = new Dictionary<string, string>();
		/// <summary>
		/// The EnteteRALNEVO fields; null for the services that have no header.
		/// </summary>
		public Dictionary<string, string> Entete;
		public List<DimeAttachment> Joints = new List<DimeAttachment>();
		public List<KeyValuePair<string, string>> Sorties = new List<KeyValuePair<string, string>>();
		public DimeAttachment Joint;

		public string Entree(string Nom)
		{
			string Valeur;
			return Entrees.TryGetValue(Nom, out Valeur) ? Valeur : "";
		}

		public void Sortie(string Nom, string Valeur)
		{
			Sorties.Add(new KeyValuePair<string, string>(Nom, Valeur));
		}

		/// <summary>
		/// The agency: the header's IdEntIntvnEchg, or the _strNoIntervenant parameter.
		/// </summary>
		public string Agence
		{
			get { return Entete != null ? Entete["IdEntIntvnEchg"] : Entree("_strNoIntervenant"); }
		}
	}

	public class Program
	{
		private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>
		/// Each service's address (its name, the last part of the URL path, ".asmx" optional) and
		/// namespace, as the proxies declare them.
		/// </summary>
		private static readonly Dictionary<string, string> Namespaces = new Dictionary<string, string>
		{
			{ "DestinataireDP", "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP" },
			{ "DestinataireFichierErreur", "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur" },
			{ "DestinataireEtatCompte", "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte" },
			{ "GenererIdMachine", "http://tempuri.org/GenerIdMachin_ws/GenererIdMachine" },
			{ "ActiverIdMachine", "http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws" }
		};

		private static Services Services;

		public static int Main(string[] args)
		{
			if (args.Length < 1 || args.Length > 2)
			{
				Console.Error.WriteLine("usage: mono RalnevoServer.exe <dossier de données> [port]");
				return 1;
			}
			int Port = args.Length > 1 ? int.Parse(args[1]) : 8765;
			Services = new Services(args[0]);
			HttpListener Listener = new HttpListener();
			Listener.Prefixes.Add("http://localhost:" + Port + "/");
			Listener.Start();
			Console.WriteLine("Serveur RALNEVO de remplacement sur http://localhost:{0}/, données dans {1}", Port, Services.Dossier);
			while (true)
			{
				HttpListenerContext Context = Listener.GetContext();
				try
				{
					Repondre(Context);
				}
				catch (Exception E)
				{
					Console.WriteLine("{0:HH:mm:ss} {1}: {2}", DateTime.Now, Context.Request.Url.AbsolutePath, E.Message);
					Context.Response.Abort();
				}
			}
		}

		/// <summary>
		/// The exchange services want the machine id and machine password as HTTP Basic
		/// credentials: without them the reply is a 401 challenge, with a wrong or void pair a 401.
		/// </summary>
		private static void Repondre(HttpListenerContext Context)
		{
			HttpListenerRequest Request = Context.Request;
			Appel Appel = new Appel();
			Appel.Service = Path.GetFileNameWithoutExtension(Request.Url.AbsolutePath);
			string Namespace;
			if (Request.HttpMethod != "POST" || !Namespaces.TryGetValue(Appel.Service, out Namespace))
			{
				Fermer(Context, 404, null, null);
				return;
			}
			bool Protege = Appel.Service.StartsWith("Destinataire");
			string Authorization = Request.Headers["Authorization"];
			if (Protege && Authorization == null)
			{
				Request.InputStream.CopyTo(Stream.Null);
				Fermer(Context, 401, null, null);
				return;
			}
			XmlDocument Requete = new XmlDocument();
			if (Request.ContentType != null && Request.ContentType.StartsWith(WebServicesClientProtocol.DimeContentType))
			{
				Appel.Joints = DimeMessage.Read(Request.InputStream);
				Requete.Load(Appel.Joints[0].Stream);
				Appel.Joints.RemoveAt(0);
			}
			else
				Requete.Load(Request.InputStream);
			XmlNamespaceManager Ns = new XmlNamespaceManager(Requete.NameTable);
			Ns.AddNamespace("soap", SoapNs);
			Ns.AddNamespace("s", Namespace);
			XmlElement Operation = (XmlElement)Requete.SelectSingleNode("/soap:Envelope/soap:Body/s:*", Ns);
			Appel.Operation = Operation.LocalName;
			foreach (XmlNode Parametre in Operation.SelectNodes("s:*", Ns))
				Appel.Entrees[Parametre.LocalName] = Parametre.InnerText;
			XmlNode Entete = Requete.SelectSingleNode("/soap:Envelope/soap:Header/s:EnteteRALNEVO", Ns);
			if (Entete != null)
			{
				Appel.Entete = new Dictionary<string, string>();
				foreach (string Champ in new string[] { "IdEntIntvnEchg", "NoDevprLogcl", "NoEchgFich" })
					Appel.Entete[Champ] = Entete.SelectSingleNode("s:" + Champ, Ns)?.InnerText ?? "";
			}
			if (Protege && (Appel.Entete == null || !Services.MachineValide(Authorization, Appel.Agence)))
			{
				Console.WriteLine("{0:HH:mm:ss} {1}.{2} agence {3}: identifiant ou mot de passe machine refusé (401)", DateTime.Now, Appel.Service, Appel.Operation, Appel.Agence);
				Fermer(Context, 401, null, null);
				return;
			}
			string Resultat = Services.Traiter(Appel);
			Console.WriteLine("{0:HH:mm:ss} {1}.{2} agence {3}: {4}", DateTime.Now, Appel.Service, Appel.Operation, Appel.Agence, Resultat ?? "opération inconnue");
			if (Resultat == null)
			{
				Fermer(Context, 500, "text/xml; charset=utf-8", Faute("Opération inconnue: " + Appel.Operation));
				return;
			}
			MemoryStream Reponse = Enveloppe(Namespace, Appel);
			if (Appel.Joint == null)
			{
				Fermer(Context, 200, "text/xml; charset=utf-8", Reponse.ToArray());
				return;
			}
			MemoryStream Dime = new MemoryStream();
			DimeMessage.Write(Dime, new List<DimeAttachment> { new DimeAttachment(WebServicesClientProtocol.SoapEnvelopeType, TypeFormatEnum.AbsoluteUri, Reponse), Appel.Joint });
			Fermer(Context, 200, WebServicesClientProtocol.DimeContentType, Dime.ToArray());
		}

		/// <summary>
		/// The reply envelope of a document/literal wrapped call: the header when the call had one,
		/// then OperationResponse holding the outgoing parameters, all in the service's namespace.
		/// </summary>
		private static MemoryStream Enveloppe(string Namespace, Appel Appel)
		{
			MemoryStream Sortie = new MemoryStream();
			XmlWriter W = XmlWriter.Create(Sortie, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
			W.WriteStartDocument();
			W.WriteStartElement("soap", "Envelope", SoapNs);
			if (Appel.Entete != null)
			{
				W.WriteStartElement("Header", SoapNs);
				W.WriteStartElement("EnteteRALNEVO", Namespace);
				foreach (KeyValuePair<string, string> Champ in Appel.Entete)
					W.WriteElementString(Champ.Key, Namespace, Champ.Value);
				W.WriteEndElement();
				W.WriteEndElement();
			}
			W.WriteStartElement("Body", SoapNs);
			W.WriteStartElement(Appel.Operation + "Response", Namespace);
			foreach (KeyValuePair<string, string> Parametre in Appel.Sorties)
				W.WriteElementString(Parametre.Key, Namespace, Parametre.Value);
			W.WriteEndDocument();
			W.Flush();
			return Sortie;
		}

		private static byte[] Faute(string Message)
		{
			return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
				+ System.Security.SecurityElement.Escape(Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
		}

		private static void Fermer(HttpListenerContext Context, int Statut, string ContentType, byte[] Corps)
		{
			Context.Response.StatusCode = Statut;
			if (Statut == 401)
				Context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"RALNEVO\"");
			if (ContentType != null)
				Context.Response.ContentType = ContentType;
			if (Corps != null)
			{
				Context.Response.ContentLength64 = Corps.Length;
				Context.Response.OutputStream.Write(Corps, 0, Corps.Length);
			}
			Context.Response.Close();
		}
	}
}
