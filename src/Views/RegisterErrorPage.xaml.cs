namespace GARVEDOR.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class RegisterErrorPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Code-behind for the registration failure screen; the XAML hides the navigation bar, so
        /// the Back button is the only on-screen way back.
        /// </summary>
        public RegisterErrorPage() {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates LabelCompanyName; before that call
            // the field is null.
            LabelCompanyName.Text = Constants.CompanyLongName;
        }
        
        private async void ButtonBack_Clicked(object sender, System.EventArgs e) {
            // Assumes this page was pushed onto a NavigationPage stack; PopAsync returns to
            // whichever page pushed it.
            await Navigation.PopAsync();
        }
    }
}
