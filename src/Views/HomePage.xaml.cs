/*
 * Shows a home screen with the company name, app version and the stored agreement number and
 * customer name, and opens a new page on each of four button taps.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            // Must run before the label assignments below, because it creates the named controls
            // from the XAML.
            InitializeComponent();

            LabelCompanyName.Text = Constants.CompanyLongName;
            LabelAgreementNo.Text = Preferences.Get("app_AgreementNo", "");
            // Preferences.Get returns the default when the key is unset, so an unregistered device
            // shows this placeholder and an empty agreement number.
            LabelCustomerName.Text = Preferences.Get("app_CustomerName", "Not Registerd Customer...");
            LabelAppVersion.Text = Constants.AppVersion;
        }

        private void ButtonPayment_Clicked(object sender, EventArgs e)
        {
            // The task is not awaited, so the handler returns before navigation finishes, and each
            // tap pushes a fresh page instance.
            this.Navigation.PushAsync(new PaymentPage());
        }
        private void ButtonService_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new ServiceTicketPage());
        }
        private void ButtonContract_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new ContractPage());
        }
        private void ButtonPaymentOption_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new PaymentOptionPage());
        }
    }
}
