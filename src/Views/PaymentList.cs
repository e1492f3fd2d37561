/*
 * Data shapes for a payment list reply: a code and message wrapping a list of payment records.
 */
using System.Collections.Generic;

namespace GARVEDOR.Views
{
    public class RootObject
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<Datum> ResponseData { get; set; }
    }

    public class Datum
    {
        public int PaymentID { get; set; }
        public string AgreementNo { get; set; }
        public string Name { get; set; }
        public string PayDate { get; set; }
        /// <summary>
        /// Held as text rather than a number, as is PayDate.
        /// </summary>
        public string Amount { get; set; }

    }
}
