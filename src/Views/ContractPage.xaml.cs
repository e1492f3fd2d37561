/*
 * Loads the subscriber's contracts for the stored agreement ID into the page's list, and stops the
 * activity indicator once loading ends or no ID is stored.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContractPage : ContentPage
	{
		public ContractPage()
		{
			InitializeComponent();
			// The constructor cannot await, so loading continues after construction.
			doDisplayContracts();
		}

		// Fill the contract list from API
		async void doDisplayContracts()
		{
			string AgreementID = Preferences.Get("app_AgreementID", "0");

			// "0" is the fallback when no agreement ID is saved.
			if (AgreementID == "0")
			{
				styledActivityIndicator.IsRunning = false;
				await DisplayAlert(Constants.DialogTitle, "Please Contact Hotline", "OK"); return;
			}

			var data = await SelfCareClient.PostAsync(this, "SelfCareSubscriberContract", ("AgreementID", AgreementID));
			// A null response leaves the list unchanged.
			if (data != null)
				myContractList.ItemsSource = data.ToObject<ContractListRootObject>().ResponseData;
			styledActivityIndicator.IsRunning = false;
		}
	}
}
