/*
 * Shows a registration-complete page with the company name, then swaps itself for the home page
 * when the user continues.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterSuccessPage : ContentPage
    {
        public RegisterSuccessPage()
        {
            InitializeComponent();
            LabelCompanyName.Text = Constants.CompanyLongName;
        }

        async void ButtonContinue_Clicked(object sender, EventArgs e)
        {
            // Placing HomePage directly beneath this page makes the pop reveal HomePage instead of
            // the page that pushed this one.
            Navigation.InsertPageBefore(new HomePage(), this);
            await Navigation.PopAsync();
        }
    }
}
