namespace Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTicketRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTicket", Namespace="http://sso.example/SSOS/", Order=0)]
        public Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequestBody Body;
        
        public GetTicketRequest() {
        }
        
        public GetTicketRequest(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sso.example/SSOS/")]
    public partial class GetTicketRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string returnUrl;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string systemalias;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string username;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string password;
        
        public GetTicketRequestBody() {
        }
        
        public GetTicketRequestBody(string returnUrl, string systemalias, string username, string password) {
            this.returnUrl = returnUrl;
            this.systemalias = systemalias;
            this.username = username;
            this.password = password;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTicketResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTicketResponse", Namespace="http://sso.example/SSOS/", Order=0)]
        public Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketResponseBody Body;
        
        public GetTicketResponse() {
        }
        
        public GetTicketResponse(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sso.example/SSOS/")]
    public partial class GetTicketResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetTicketResult;
        
        public GetTicketResponseBody() {
        }
        
        public GetTicketResponseBody(string GetTicketResult) {
            this.GetTicketResult = GetTicketResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CheckTicketRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CheckTicket", Namespace="http://sso.example/SSOS/", Order=0)]
        public Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequestBody Body;
        
        public CheckTicketRequest() {
        }
        
        public CheckTicketRequest(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sso.example/SSOS/")]
    public partial class CheckTicketRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string returnUrl;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ticket;
        
        public CheckTicketRequestBody() {
        }
        
        public CheckTicketRequestBody(string returnUrl, string ticket) {
            this.returnUrl = returnUrl;
            this.ticket = ticket;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CheckTicketResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CheckTicketResponse", Namespace="http://sso.example/SSOS/", Order=0)]
        public Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketResponseBody Body;
        
        public CheckTicketResponse() {
        }
        
        public CheckTicketResponse(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sso.example/SSOS/")]
    public partial class CheckTicketResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string CheckTicketResult;
        
        public CheckTicketResponseBody() {
        }
        
        public CheckTicketResponseBody(string CheckTicketResult) {
            this.CheckTicketResult = CheckTicketResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SSOServiceSoapClient : System.ServiceModel.ClientBase<Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.SSOServiceSoap>, Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.SSOServiceSoap {
        
        public SSOServiceSoapClient() {
        }
        
        public SSOServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SSOServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SSOServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SSOServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketResponse Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.SSOServiceSoap.GetTicket(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequest request) {
            return base.Channel.GetTicket(request);
        }
        
        public string GetTicket(string returnUrl, string systemalias, string username, string password) {
            Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequest inValue = new Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequest();
            inValue.Body = new Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequestBody();
            inValue.Body.returnUrl = returnUrl;
            inValue.Body.systemalias = systemalias;
            inValue.Body.username = username;
            inValue.Body.password = password;
            Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketResponse retVal = ((Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.SSOServiceSoap)(this)).GetTicket(inValue);
            return retVal.Body.GetTicketResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketResponse Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.SSOServiceSoap.CheckTicket(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequest request) {
            return base.Channel.CheckTicket(request);
        }
        
        public string CheckTicket(string returnUrl, string ticket) {
            Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequest inValue = new Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequest();
            inValue.Body = new Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequestBody();
            inValue.Body.returnUrl = returnUrl;
            inValue.Body.ticket = ticket;
            Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketResponse retVal = ((Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.SSOServiceSoap)(this)).CheckTicket(inValue);
            return retVal.Body.CheckTicketResult;
        }
    }
}
