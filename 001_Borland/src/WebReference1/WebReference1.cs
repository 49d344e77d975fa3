/*
 * Defines two SOAP client proxies, each with its own header type, for two services in separate
 * namespaces. The proxy constructor takes the endpoint from application settings or a built-in
 * default. The caller fills the EnteteRALNEVOValue header, then runs an operation either
 * synchronously or as a Begin/End pair. Every operation sends that header with the request and may
 * overwrite the same field from the response header. Ref and out strings come back in the results
 * array in the order they are declared, and each is copied back by index.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Windows;
using Borland.Delphi.System;

namespace WebReference1
{
	namespace DestinataireDP
	{
		/// <summary>
		/// SOAP header bound to the DestinataireDP service namespace; its three public string
		/// fields are serialized as the header's child elements.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", IsNullable=false)]
		[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP")]
		public class EnteteRALNEVO : System.Web.Services.Protocols.SoapHeader
      {
         /// <summary>
         /// Runs the Unit class constructor so its static setup is done before this header type is
         /// first used.
         /// </summary>
         static EnteteRALNEVO()
         {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
         }

         /// <summary>
         /// Metaclass for EnteteRALNEVO: it records the outer type's handle and can build new
         /// headers without the caller naming the type.
         /// </summary>
         [CLSCompliant(false), ComVisible(false)]
         public class MetaClass : TClass
         {
            /// <summary>
            /// One shared metaclass object, created when this nested type is first initialized.
            /// </summary>
            public static MetaClass Instance = new MetaClass();

            public MetaClass()
            {
               FInstanceTypeHandle = typeof(EnteteRALNEVO).TypeHandle;
            }
            static MetaClass()
            {
               // Runs the outer type's class constructor first, which in turn runs the Unit setup.
               System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EnteteRALNEVO).TypeHandle);
            }
            public virtual object CreateInstance()
            {
               // A new header starts with all three fields null.
               return new EnteteRALNEVO();
            }
         }

         /// <summary>
         /// Fields stay null until the caller sets them; null fields are left out when the header
         /// is serialized.
         /// </summary>
         public string IdEntIntvnEchg;

			public string NoDevprLogcl;

			public string NoEchgFich;
		}
	}
}
namespace WebReference1
{
	namespace DestinataireDP
	{
		/// <summary>
		/// DebuggerStepThrough makes the debugger step over these members; the binding namespace is
		/// the same one the SOAP actions below are built on.
		/// </summary>
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Web.Services.WebServiceBindingAttribute(Name="DestinataireDPSoap", Namespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP")]
		public class DestinataireDP : Microsoft.Web.Services.WebServicesClientProtocol
      {
         static DestinataireDP()
         {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
         }

         [CLSCompliant(false), ComVisible(false)]
         public class MetaClass : TClass
         {
            public static MetaClass Instance = new MetaClass();

            public MetaClass()
            {
               FInstanceTypeHandle = typeof(DestinataireDP).TypeHandle;
            }
            static MetaClass()
            {
               System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DestinataireDP).TypeHandle);
            }
            public virtual object CreateInstance()
            {
               return new DestinataireDP();
            }
         }

         /// <summary>
         /// Shared by every operation on this proxy: it is sent with each request and may be
         /// replaced from the response, so reusing one proxy carries the last returned header into
         /// the next call.
         /// </summary>
         public EnteteRALNEVO EnteteRALNEVOValue;

			public DestinataireDP() : base()
			{
				// AppSettings returns null when the key is absent, which selects the built-in
				// endpoint; any configured value takes precedence.
				string urlSetting = System.Configuration.ConfigurationManager.AppSettings["CyberRalnevo.WebReference1.DestinataireDP"];
				if (urlSetting != null) Url = urlSetting;
				else Url = "https://www.prod.ralnevo.gouv.qc.ca/tip/OP/OPX_GereEchgInfoPaimt/OPX1_ServTranfMsgFich_ws/DestinataireDP.asmx";

			}

			[System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP/CorrellerEnvoyer", RequestNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", ResponseNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void CorrellerEnvoyer(string _strNoAccRecep, ref string _strErreur)
			{
				// Arguments are serialized in this order under the wrapped literal style; the
				// caller's current _strErreur is sent too, because the parameter is ref.
				object[] results = this.Invoke("CorrellerEnvoyer", new object[] {
							_strNoAccRecep,
							((string) (_strErreur))});
				// The response carries only the ref values, so index 0 is the new _strErreur.
				_strErreur = ((string) (results[0]));
			}

			/// <summary>
			/// The header is still taken from EnteteRALNEVOValue at the moment this call begins.
			/// </summary>
			public System.IAsyncResult BeginCorrellerEnvoyer(string _strNoAccRecep, string _strErreur, System.AsyncCallback callback, object asyncState)
			{
				// Arguments are captured in the same order as the synchronous form; the returned
				// values are read later by EndCorrellerEnvoyer.
				return this.BeginInvoke("CorrellerEnvoyer", new object[] {
							_strNoAccRecep,
							_strErreur}, callback, asyncState);
			}

			public void EndCorrellerEnvoyer(System.IAsyncResult asyncResult, out string _strErreur)
			{
				// EndInvoke waits for the call to finish if needed and rethrows any SOAP fault or
				// transport error raised during it.
				object[] results = this.EndInvoke(asyncResult);
				_strErreur = ((string) (results[0]));
			}

			[System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP/EnvoyerLotFichier", RequestNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", ResponseNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void EnvoyerLotFichier(string _strTypFormeFichEchg, string _strNomFich, ref string _strAccRecep, ref string _strErreur)
			{
				// Two plain inputs, then the two ref values, matching the parameter order of the
				// SOAP operation.
				object[] results = this.Invoke("EnvoyerLotFichier", new object[] {
							_strTypFormeFichEchg,
							_strNomFich,
							((string) (_strAccRecep)),
							((string) (_strErreur))});
				// Only the ref parameters get slots: _strAccRecep at index 0 and _strErreur at
				// index 1, while the two plain inputs are not returned.
				_strAccRecep = ((string) (results[0]));
				_strErreur = ((string) (results[1]));
			}

			public System.IAsyncResult BeginEnvoyerLotFichier(string _strTypFormeFichEchg, string _strNomFich, string _strAccRecep, string _strErreur, System.AsyncCallback callback, object asyncState)
			{
				// Same argument order as EnvoyerLotFichier; the final values are collected by
				// EndEnvoyerLotFichier.
				return this.BeginInvoke("EnvoyerLotFichier", new object[] {
							_strTypFormeFichEchg,
							_strNomFich,
							_strAccRecep,
							_strErreur}, callback, asyncState);
			}

			public void EndEnvoyerLotFichier(System.IAsyncResult asyncResult, out string _strAccRecep, out string _strErreur)
			{
				// Needs the IAsyncResult from BeginEnvoyerLotFichier; the results are unpacked in
				// the same index order as the synchronous call.
				object[] results = this.EndInvoke(asyncResult);
				_strAccRecep = ((string) (results[0]));
				_strErreur = ((string) (results[1]));
			}

			[System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP/InitierEnvoi", RequestNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", ResponseNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireDP", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void InitierEnvoi(ref string _strErreur)
			{
				// The only argument is the ref error string, so the service receives whatever
				// value the caller passed in.
				object[] results = this.Invoke("InitierEnvoi", new object[] {
							((string) (_strErreur))});
				_strErreur = ((string) (results[0]));
			}

			public System.IAsyncResult BeginInitierEnvoi(string _strErreur, System.AsyncCallback callback, object asyncState)
			{
				return this.BeginInvoke("InitierEnvoi", new object[] {
							_strErreur}, callback, asyncState);
			}

			public void EndInitierEnvoi(System.IAsyncResult asyncResult, out string _strErreur)
			{
				// Index 0 is the only returned value, the updated error string.
				object[] results = this.EndInvoke(asyncResult);
				_strErreur = ((string) (results[0]));
			}
		}
	}
}
namespace WebReference3
{
	namespace DestinataireFichierErreur
	{
		/// <summary>
		/// Header for the second service: same three fields as the DestinataireDP header but bound
		/// to a different XML namespace, so the two header types are not interchangeable.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur", IsNullable=false)]
		[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur")]
		public class EnteteRALNEVO : System.Web.Services.Protocols.SoapHeader
      {
         static EnteteRALNEVO()
         {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
         }

         [CLSCompliant(false), ComVisible(false)]
         public class MetaClass : TClass
         {
            public static MetaClass Instance = new MetaClass();

            public MetaClass()
            {
               FInstanceTypeHandle = typeof(EnteteRALNEVO).TypeHandle;
            }
            static MetaClass()
            {
               System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EnteteRALNEVO).TypeHandle);
            }
            public virtual object CreateInstance()
            {
               return new EnteteRALNEVO();
            }
         }

         public string IdEntIntvnEchg;

			public string NoDevprLogcl;

			public string NoEchgFich;
		}
	}
}
namespace WebReference3
{
	namespace DestinataireFichierErreur
	{
		/// <summary>
		/// Second proxy, built the same way as DestinataireDP but with its own binding, namespace
		/// and endpoint.
		/// </summary>
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Web.Services.WebServiceBindingAttribute(Name="DestinataireFichierErreurSoap", Namespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur")]
		public class DestinataireFichierErreur : Microsoft.Web.Services.WebServicesClientProtocol
      {
         static DestinataireFichierErreur()
         {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
         }

         [CLSCompliant(false), ComVisible(false)]
         public class MetaClass : TClass
         {
            public static MetaClass Instance = new MetaClass();

            public MetaClass()
            {
               FInstanceTypeHandle = typeof(DestinataireFichierErreur).TypeHandle;
            }
            static MetaClass()
            {
               System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DestinataireFichierErreur).TypeHandle);
            }
            public virtual object CreateInstance()
            {
               return new DestinataireFichierErreur();
            }
         }

         /// <summary>
         /// Sent and refreshed on both operations below, the same way as on DestinataireDP.
         /// </summary>
         public EnteteRALNEVO EnteteRALNEVOValue;

			public DestinataireFichierErreur() : base()
			{
				// Reads its own configuration key, so each proxy's endpoint can be overridden
				// independently; a missing key falls back to the built-in address.
				string urlSetting = System.Configuration.ConfigurationManager.AppSettings["CyberRalnevo.WebReference3.DestinataireFichierErreur"];
				if (urlSetting != null) Url = urlSetting;
				else Url = "https://www.prod.ralnevo.gouv.qc.ca/tip/OP/OPX_GereEchgInfoPaimt/OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur.asmx";

			}

			[System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur/CorrellerDemander", RequestNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur", ResponseNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void CorrellerDemander(string _strNoAccRecep, ref string _strErreur)
			{
				// The ref error string is sent with its current value, after the plain input.
				object[] results = this.Invoke("CorrellerDemander", new object[] {
							_strNoAccRecep,
							((string) (_strErreur))});
				_strErreur = ((string) (results[0]));
			}

			public System.IAsyncResult BeginCorrellerDemander(string _strNoAccRecep, string _strErreur, System.AsyncCallback callback, object asyncState)
			{
				// Arguments are captured at call time; the header is read from EnteteRALNEVOValue
				// when the call begins, as with the other Begin methods.
				return this.BeginInvoke("CorrellerDemander", new object[] {
							_strNoAccRecep,
							_strErreur}, callback, asyncState);
			}

			public void EndCorrellerDemander(System.IAsyncResult asyncResult, out string _strErreur)
			{
				object[] results = this.EndInvoke(asyncResult);
				_strErreur = ((string) (results[0]));
			}

			[System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur/DemanderLot", RequestNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur", ResponseNamespace="http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireFichierErreur", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void DemanderLot(string _strTypFormeFichEchg, ref string _strNomFich, ref string _strAccRecep, ref string _strErreur)
			{
				// Unlike EnvoyerLotFichier, _strNomFich is ref here, so three values travel both
				// ways after the single plain input.
				object[] results = this.Invoke("DemanderLot", new object[] {
							_strTypFormeFichEchg,
							((string) (_strNomFich)),
							((string) (_strAccRecep)),
							((string) (_strErreur))});
				// Index order follows the ref parameters: 0 is _strNomFich, 1 is _strAccRecep, 2
				// is _strErreur; reordering the parameters without these reads would mix up the
				// values.
				_strNomFich = ((string) (results[0]));
				_strAccRecep = ((string) (results[1]));
				_strErreur = ((string) (results[2]));
			}

			public System.IAsyncResult BeginDemanderLot(string _strTypFormeFichEchg, string _strNomFich, string _strAccRecep, string _strErreur, System.AsyncCallback callback, object asyncState)
			{
				return this.BeginInvoke("DemanderLot", new object[] {
							_strTypFormeFichEchg,
							_strNomFich,
							_strAccRecep,
							_strErreur}, callback, asyncState);
			}

			/// <summary>
			/// Must receive the IAsyncResult from BeginDemanderLot; the three outputs are unpacked
			/// in the same order as DemanderLot.
			/// </summary>
			public void EndDemanderLot(System.IAsyncResult asyncResult, out string _strNomFich, out string _strAccRecep, out string _strErreur)
			{
				object[] results = this.EndInvoke(asyncResult);
				_strNomFich = ((string) (results[0]));
				_strAccRecep = ((string) (results[1]));
				_strErreur = ((string) (results[2]));
			}
		}
	}
}
