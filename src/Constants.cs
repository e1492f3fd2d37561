/*
 * Holds app-wide settings such as display names, the dialog title, version text and the service
 * address.
 */
namespace GARVEDOR
{
    static class Constants
    {    
        //Application setting details
        public static string DialogTitle = "Northwind Media TV";
        /// <summary>
        /// When the SELFCARE_API_URI environment variable is set, it replaces the built-in address;
        /// the fallback ends with a trailing slash.
        /// </summary>
        public static string BaseURI = System.Environment.GetEnvironmentVariable("SELFCARE_API_URI") ?? "http://203.0.113.10:7817/api/";
        public static string CompanyShortName = "Northwind Media";
        public static string CompanyLongName = "Northwind Media Services Company";
        public static string CompanyWelcomeName = "Northwind Media";
        public static int AgreementNoLength = 7;
        public static string AppVersion = "1.0.02.B";
        public static string PaymentURI = "";
    }
}
