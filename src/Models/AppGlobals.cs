/*
 * Plain holder for one settable agreement-number string, null until assigned.
 */
namespace GARVEDOR.Models
{
    public class AppGlobals
    {
        public AppGlobals()
        {
        }
        public string AgreementNo { get; set; }
    }
}
