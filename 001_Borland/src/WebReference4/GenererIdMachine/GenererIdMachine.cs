/*
 * A SOAP client proxy built on SoapHttpClientProtocol that calls two remote operations,
 * GenererIDMachine and ConfirmerGenerationIDMachine. The constructor picks the endpoint URL once.
 * Each operation has a blocking method that writes the service's replies back into its ref
 * parameters. It also has a Begin/End pair, where Begin sends the same values and End reads the
 * replies back by position.
 */
namespace WebReference4.GenererIdMachine
{
	[System.Diagnostics.DebuggerStepThroughAttribute]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="GenererIdMachineSoap", Namespace="http://tempuri.org/GenerIdMachin_ws/GenererIdMachine")]
	public class GenererIdMachine : System.Web.Services.Protocols.SoapHttpClientProtocol 
	{
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public GenererIdMachine()
		{
			// The app setting under this key overrides the built-in endpoint, and the hard-coded
			// URL is used only when the key is absent.
			string urlSetting = System.Configuration.ConfigurationManager.AppSettings["CyberRalnevo.WebReference4.GenererIdMachine"];
			if (urlSetting != null) this.Url = urlSetting;
			else this.Url = "https://www.agency.example/Tip/OP/OPY_InscSuspAgenc/OPY1_GenerIdMachin_ws/GenererId" +
				"Machine.asmx";
		}
		
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerIdMachin_ws/GenererIdMachine/GenererIDMachine", RequestNamespace="http://tempuri.org/GenerIdMachin_ws/GenererIdMachine", ResponseNamespace="http://tempuri.org/GenerIdMachin_ws/GenererIdMachine", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void GenererIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse, ref string _strIDMachine, ref string _strMotDePasseMachine) 
		{
			// Invoke serializes the array in parameter order. The response array holds only the
			// ref values, in declaration order, so _CodeErreur comes from index 0, _strIDMachine
			// from 1 and _strMotDePasseMachine from 2.
			object[] results = this.Invoke("GenererIDMachine", new object[] {
                        _CodeErreur, _strNoIntervenant, _strIDUtilisateur, _strMotDePasse, _strIDMachine, _strMotDePasseMachine});
            _CodeErreur = ((string)(results[0]));
    _strIDMachine = ((string)(results[1]));
    _strMotDePasseMachine = ((string)(results[2]));
}
		
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public System.IAsyncResult BeginGenererIDMachine(string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse, string _strIDMachine, string _strMotDePasseMachine, System.AsyncCallback callback, object asyncState) {
			// This returns without waiting, and callback and asyncState are passed through
			// unchanged. The outputs exist only after EndGenererIDMachine is called with the
			// returned IAsyncResult.
			return this.BeginInvoke("GenererIDMachine", new object[] {
						_CodeErreur,
						_strNoIntervenant,
						_strIDUtilisateur,
						_strMotDePasse,
						_strIDMachine,
						_strMotDePasseMachine}, callback, asyncState);
		}
		
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public void EndGenererIDMachine(System.IAsyncResult asyncResult, out string _CodeErreur, out string _strIDMachine, out string _strMotDePasseMachine) 
		{
			// EndInvoke waits for the call to finish, and any failure of the call surfaces here
			// instead of in Begin. The result indexes match those of the blocking
			// GenererIDMachine.
			object[] results = this.EndInvoke(asyncResult);
            _CodeErreur = ((string)(results[0]));
    _strIDMachine = ((string)(results[1]));
    _strMotDePasseMachine = ((string)(results[2]));
}
		
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerIdMachin_ws/GenererIdMachine/ConfirmerGenerationIDMachine", RequestNamespace="http://tempuri.org/GenerIdMachin_ws/GenererIdMachine", ResponseNamespace="http://tempuri.org/GenerIdMachin_ws/GenererIdMachine", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void ConfirmerGenerationIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse) 
		{
			// Only _CodeErreur is a ref parameter, so the response array carries just that one
			// value, at index 0.
			object[] results = this.Invoke("ConfirmerGenerationIDMachine", new object[] {
                        _CodeErreur, _strNoIntervenant, _strIDUtilisateur, _strMotDePasse});
            _CodeErreur = ((string)(results[0]));
}
		
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public System.IAsyncResult BeginConfirmerGenerationIDMachine(string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse, System.AsyncCallback callback, object asyncState) {
			// Pair this with EndConfirmerGenerationIDMachine to obtain the error code.
			return this.BeginInvoke("ConfirmerGenerationIDMachine", new object[] {
						_CodeErreur,
						_strNoIntervenant,
						_strIDUtilisateur,
						_strMotDePasse}, callback, asyncState);
		}
		
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public void EndConfirmerGenerationIDMachine(System.IAsyncResult asyncResult, out string _CodeErreur) 
		{
			// Reads the single returned value, the same index 0 the blocking
			// ConfirmerGenerationIDMachine uses.
			object[] results = this.EndInvoke(asyncResult);
            _CodeErreur = ((string)(results[0]));
}
	}
}
