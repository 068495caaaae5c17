namespace JaldaVio.TALREDEXEquityCalcWS {
    using System.ServiceModel;
    
    // The message contracts that ServiceSoap names. Nothing in the program calls the service, so they
    // carry no body members beyond what the contract itself shows.
    
    [MessageContractAttribute(IsWrapped=false)]
    public partial class SelectTALREDEXEquityCalcHandRequest {
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public partial class SelectTALREDEXEquityCalcHandResponse {
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public partial class SaveTALREDEXEquityCalcHandRequest {
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public partial class SaveTALREDEXEquityCalcHandResponse {
    }
}
