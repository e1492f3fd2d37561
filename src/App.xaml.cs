/*
 * Chooses the app's first screen from a stored preference and wraps it in a navigation page, so
 * later pages can be pushed onto it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVEDOR.Views;
using Xamarin.Essentials;

namespace GARVEDOR
{
    public partial class App : Application
    {
        public static Models.AppGlobals AppGlobal = new Models.AppGlobals();

        public App()
        {
            InitializeComponent();

            // A missing key falls back to "0", so a fresh install lands on registration until a
            // different agreement number is stored.
            if (Preferences.Get("app_AgreementNo", "0") == "0")
            {
                MainPage = new NavigationPage(new RegisterPage());
            }
            else
            {
                MainPage = new NavigationPage(new HomePage());
            }
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
