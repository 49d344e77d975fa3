/*
 * SOAP client proxy for a remote service with two operations, each offered as a blocking call and
 * as a Begin/End asynchronous pair. Each operation sends the header object held in the public
 * field and, because the header direction is InOut, takes back the header the response carries.
 * The endpoint comes from an application setting when one exists, and from a fixed default
 * otherwise. Values passed by ref go out in the request, and the response's returned values
 * overwrite them in order.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace WebReference2.DestinataireEtatCompte
{

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name = "DestinataireEtatCompteSoap", Namespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte")]
public class DestinataireEtatCompte : Microsoft.Web.Services.WebServicesClientProtocol {
    
    /// <summary>
    /// Header sent with each call and refreshed from the response; set it before calling, since
    /// both operations read it through their SoapHeader attribute.
    /// </summary>
    public EnteteRALNEVO EnteteRALNEVOValue;
    
    public DestinataireEtatCompte() {
        // An absent setting yields null, so the built-in default address is used instead.
        string urlSetting = System.Configuration.ConfigurationManager.AppSettings["CyberRalnevo.WebReference2.DestinataireEtatCompte"];
        if (urlSetting != null) this.Url = urlSetting;
        else this.Url = "https://www.prod.ralnevo.gouv.qc.ca/tip/OP/OPX_GereEchgInfoPaimt/OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte.asmx";
    }
    
    [System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte/C" +
        "orrellerDemander", RequestNamespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte", ResponseNamespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void CorrellerDemander(string _strNoAccRecep, ref string _strErreur) {
        // Both arguments go into the request, including the caller's current error text; the
        // single returned value replaces _strErreur.
        object[] results = this.Invoke("CorrellerDemander", new object[] {
                    _strNoAccRecep,
                    _strErreur});
        _strErreur = ((string)(results[0]));
    }
    
    /// <summary>
    /// Sends the same request as CorrellerDemander without blocking; the error value comes back
    /// only through EndCorrellerDemander.
    /// </summary>
    public System.IAsyncResult BeginCorrellerDemander(string _strNoAccRecep, string _strErreur, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("CorrellerDemander", new object[] {
                    _strNoAccRecep,
                    _strErreur}, callback, asyncState);
    }
    
    public void EndCorrellerDemander(System.IAsyncResult asyncResult, out string _strErreur) {
        object[] results = this.EndInvoke(asyncResult);
        _strErreur = ((string)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapHeaderAttribute("EnteteRALNEVOValue", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte/D" +
        "emanderLot", RequestNamespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte", ResponseNamespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void DemanderLot(string _strTypFormeFichEchg, ref string _strNomFich, ref string _strAccRecep, ref string _strErreur) {
        // All four values go into the request. The results come back in order as _strNomFich,
        // _strAccRecep and _strErreur, so indexes 0 to 2 map to those three ref parameters;
        // _strTypFormeFichEchg is input only.
        object[] results = this.Invoke("DemanderLot", new object[] {
                    _strTypFormeFichEchg,
                    _strNomFich,
                    _strAccRecep,
                    _strErreur});
        _strNomFich = ((string)(results[0]));
        _strAccRecep = ((string)(results[1]));
        _strErreur = ((string)(results[2]));
    }
    
    public System.IAsyncResult BeginDemanderLot(string _strTypFormeFichEchg, string _strNomFich, string _strAccRecep, string _strErreur, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("DemanderLot", new object[] {
                    _strTypFormeFichEchg,
                    _strNomFich,
                    _strAccRecep,
                    _strErreur}, callback, asyncState);
    }
    
    /// <summary>
    /// Needs the IAsyncResult from BeginDemanderLot, and unpacks the three results in the same
    /// order as DemanderLot does.
    /// </summary>
    public void EndDemanderLot(System.IAsyncResult asyncResult, out string _strNomFich, out string _strAccRecep, out string _strErreur) {
        object[] results = this.EndInvoke(asyncResult);
        _strNomFich = ((string)(results[0]));
        _strAccRecep = ((string)(results[1]));
        _strErreur = ((string)(results[2]));
    }
}

/// <summary>
/// SOAP header carried by both operations and serialised in the service namespace; its three string
/// fields become header elements.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://tempuri.org/RALNEVO.OP.OPX1_ServTranfMsgFich_ws/DestinataireEtatCompte", IsNullable = false)]
public class EnteteRALNEVO : System.Web.Services.Protocols.SoapHeader {
    
    public string IdEntIntvnEchg;
    
    public string NoDevprLogcl;
    
    public string NoEchgFich;
}
}
