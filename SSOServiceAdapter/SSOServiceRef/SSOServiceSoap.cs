namespace Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sso.example/SSOS/", ConfigurationName="SSOServiceRef.SSOServiceSoap")]
    public interface SSOServiceSoap {
        
        // CODEGEN: Generating message contract since the operation GetTicket is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://sso.example/SSOS/GetTicket", ReplyAction="*")]
        Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketResponse GetTicket(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.GetTicketRequest request);
        
        // CODEGEN: Generating message contract since the operation CheckTicket is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://sso.example/SSOS/CheckTicket", ReplyAction="*")]
        Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketResponse CheckTicket(Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef.CheckTicketRequest request);
    }
}
