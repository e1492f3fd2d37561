/*
 * Loads a stored preference into the amount label when the page is built; searching saves the
 * entry text under that key and shows it again, and another button opens a web page in the
 * system-preferred browser.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestPage : ContentPage
	{
		public TestPage()
		{
			InitializeComponent ();
            // Shows the value saved by an earlier search, or empty when none exists.
            LabelAmount.Text = Preferences.Get("app_AddressID", "");
            
        }

        void ButtonSearch_Clicked(System.Object sender, System.EventArgs e)
        {
            LabelName.Text = "J. Q. Sample";
            LabelMessage.Text = "Total amount payable";



            // Null entry text is saved as an empty string.
            Preferences.Set("app_AddressID", AgreementNoEntry.Text ?? string.Empty);
            LabelAmount.Text = Preferences.Get("app_AddressID", "");
        }
         void ButtonVisa_Clicked(System.Object sender, System.EventArgs e)
        {

        }

        async void ButtonPayGo_Clicked(System.Object sender, System.EventArgs e)
        {
            await Browser.OpenAsync("https://paygo.lk", BrowserLaunchMode.SystemPreferred);

        }

        void ButtonMaster_Clicked(System.Object sender, System.EventArgs e)
        {
        }
    }
    
}
