using System.Collections.Generic;

namespace GARVEDOR.Views
{
    public class ContractListDatum
    {
        public string SerialNo { get; set; }
        public string ContractStatus { get; set; }
    }


    /// <summary>
    /// Holds the JSON reply to the contract request; property names must match the JSON keys.
    /// </summary>
    public class ContractListRootObject
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<ContractListDatum> ResponseData { get; set; }
    }
}
