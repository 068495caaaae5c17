namespace JaldaVio.TALREDEXEquityCalcWS {
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="TALREDEXEquityCalcWS.ServiceSoap")]
    public interface ServiceSoap {
        
        // CODEGEN: Generating message contract since the operation SelectTALREDEXEquityCalcHand is neither RPC nor document wrapped.
        [OperationContractAttribute(Action="http://tempuri.org/SelectTALREDEXEquityCalcHand", ReplyAction="*")]
        SelectTALREDEXEquityCalcHandResponse SelectTALREDEXEquityCalcHand(SelectTALREDEXEquityCalcHandRequest request);
        
        // CODEGEN: Generating message contract since the operation SaveTALREDEXEquityCalcHand is neither RPC nor document wrapped.
        [OperationContractAttribute(Action="http://tempuri.org/SaveTALREDEXEquityCalcHand", ReplyAction="*")]
        SaveTALREDEXEquityCalcHandResponse SaveTALREDEXEquityCalcHand(SaveTALREDEXEquityCalcHandRequest request);
    }
}
