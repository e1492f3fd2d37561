/*
 * Page that loads its XAML layout, then shows the company's long name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentOptionPage : ContentPage
    {
        public PaymentOptionPage()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates the label.
            LabelCompanyName.Text = Constants.CompanyLongName;
        }
    }
}
