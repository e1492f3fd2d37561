/*
 * Error page that shows the company's long name and returns to the previous page when its back
 * button is clicked.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterErrorPage : ContentPage
    {
        public RegisterErrorPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates LabelCompanyName from the XAML.
            LabelCompanyName.Text = Constants.CompanyLongName;
        }

        private async void ButtonBack_Clicked(object sender, EventArgs e)
        {
            // Pops this page off the navigation stack.
            await Navigation.PopAsync();
        }
    }
}
