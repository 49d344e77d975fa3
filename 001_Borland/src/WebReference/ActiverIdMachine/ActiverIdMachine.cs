/*
 * A SOAP client proxy exposes two remote operations, ActiverIDMachine and
 * ConfirmerActivationIdMachine. Each has a blocking method and a Begin/End pair for asynchronous
 * calls. Every path sends the same five strings in a fixed order and reads reply values by
 * position from the result array. The endpoint comes from application settings when that key is
 * present, and from a built-in address otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace WebReference.ActiverIdMachine {

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="ActiverIdMachineSoap", Namespace="http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws")]
public class ActiverIdMachine : System.Web.Services.Protocols.SoapHttpClientProtocol {
    /// <summary>
    /// An app setting overrides the built-in endpoint, so a deployment can point elsewhere without
    /// a rebuild. Only null is checked, so an empty setting value is still used as the URL.
    /// </summary>
    public ActiverIdMachine() {
        string urlSetting = System.Configuration.ConfigurationManager.AppSettings["CyberRalnevo.WebReference.ActiverIdMachine"];
        if (urlSetting != null) this.Url = urlSetting;
        else this.Url = "https://www.prod.ralnevo.gouv.qc.ca/Tipaia/OP/OPY_InscSuspAgenc/OPY1_ActivI" +
        "dMachin_ws/ActiverIdMachine.asmx";
    }
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws/ActiverIDMachine", RequestNamespace="http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws", ResponseNamespace="http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void ActiverIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, ref string _strMotDePasseMachine) {
        // The array order must match this method's parameter order, because the framework binds
        // array slots to the method's parameters by position. Reordering either one produces a
        // wrong SOAP message.
        object[] results = this.Invoke("ActiverIDMachine", new object[] {
                    _CodeErreur,
                    _strNoIntervenant,
                    _strIDMachine,
                    _strAncienMotDePasse,
                    _strMotDePasseMachine});
        // Reply slots follow the ref parameters in declaration order: slot 0 holds the error code
        // and slot 1 the machine password. The 'as' cast yields null instead of throwing when a
        // slot is not a string.
        _CodeErreur = results[0] as string;
        _strMotDePasseMachine = results[1] as string;
    }
    
    /// <summary>
    /// The ref parameters of the blocking version become plain inputs here; their returned values
    /// arrive only through EndActiverIDMachine.
    /// </summary>
    public System.IAsyncResult BeginActiverIDMachine(string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, string _strMotDePasseMachine, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("ActiverIDMachine", new object[] {
                    _CodeErreur,
                    _strNoIntervenant,
                    _strIDMachine,
                    _strAncienMotDePasse,
                    _strMotDePasseMachine}, callback, asyncState);
    }
    
    /// <summary>
    /// This must get the IAsyncResult from the matching Begin call. EndInvoke waits for the reply
    /// and rethrows any failure of the remote call.
    /// </summary>
    public void EndActiverIDMachine(System.IAsyncResult asyncResult, out string _CodeErreur, out string _strMotDePasseMachine) {
        object[] results = this.EndInvoke(asyncResult);
        _CodeErreur = results[0] as string;
        _strMotDePasseMachine = results[1] as string;
    }
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws/ConfirmerActivationIdMa" +
        "chine", RequestNamespace="http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws", ResponseNamespace="http://tempuri.org/OPY1_ActivIdMachin_ws/ActivIdMachin_ws", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void ConfirmerActivationIdMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, string _strMotDePasseMachine) {
        // It takes the same five inputs as activation, but only the error code is a ref parameter,
        // so the reply carries a single value.
        object[] results = this.Invoke("ConfirmerActivationIdMachine", new object[] {
                    _CodeErreur,
                    _strNoIntervenant,
                    _strIDMachine,
                    _strAncienMotDePasse,
                    _strMotDePasseMachine});
        _CodeErreur = results[0] as string;
    }
    
    /// <summary>
    /// It must be paired with EndConfirmerActivationIdMachine to obtain the error code.
    /// </summary>
    public System.IAsyncResult BeginConfirmerActivationIdMachine(string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, string _strMotDePasseMachine, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("ConfirmerActivationIdMachine", new object[] {
                    _CodeErreur,
                    _strNoIntervenant,
                    _strIDMachine,
                    _strAncienMotDePasse,
                    _strMotDePasseMachine}, callback, asyncState);
    }
    
    /// <summary>
    /// It reads only slot 0, the error code, since confirmation returns nothing else.
    /// </summary>
    public void EndConfirmerActivationIdMachine(System.IAsyncResult asyncResult, out string _CodeErreur) {
        object[] results = this.EndInvoke(asyncResult);
        _CodeErreur = results[0] as string;
    }
}
}
