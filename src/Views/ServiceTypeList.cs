/*
 * Plain data holders for a response with a code, a message and a list of ticket types, each an ID
 * and name.
 */
using System.Collections.Generic;

namespace GARVEDOR.Views
{
    public class ServiceTypeListDatum
    {
        public int ServiceTicketTypeID { get; set; }
        public string ServiceTicketName { get; set; }
    }


    public class ServiceTypeListRootObject
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<ServiceTypeListDatum> ResponseData { get; set; }
    }
}
