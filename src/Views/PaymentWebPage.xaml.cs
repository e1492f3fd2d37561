/*
 * Page whose web view loads the payment address from Constants when the page is created.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentWebPage : ContentPage
    {
        public PaymentWebPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the XAML-named mywebview field this
            // line uses.
            mywebview.Source = Constants.PaymentURI;
        }
    }
}
