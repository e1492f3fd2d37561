/*
 * Shows the company's long name and, when the continue button is clicked, pops itself off the
 * navigation stack to return to the previous page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceTicketSuccessPage : ContentPage
    {
        public ServiceTicketSuccessPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because that call creates the label from the
            // XAML.
            LabelCompanyName.Text = Constants.CompanyLongName;
        }
        private async void ButtonContinue_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

    }
}
