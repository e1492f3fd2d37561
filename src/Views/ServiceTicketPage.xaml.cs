/*
 * Lets a registered subscriber raise a service ticket. Construction loads the ticket types into
 * the picker, and Send posts the picked type with the agreement, contract and address IDs stored
 * in Preferences. SelfCareClient alerts and returns null on any failure, so each step acts only on
 * a non-null reply.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceTicketPage : ContentPage
    {
        public ServiceTicketPage()
        {
            InitializeComponent();
            LabelCompanyName.Text = Constants.CompanyLongName;
            // The load is async void, so the constructor returns before the types arrive; the
            // picker stays empty until then, and stays empty if the call fails.
            doLoadServiceTypes();
        }

        // Fill the service type picker from API
        async void doLoadServiceTypes()
        {
            styledActivityIndicator.IsRunning = true;
            var data = await SelfCareClient.PostAsync(this, "SelfCareServiceTicketType");
            if (data != null)
                PickerServiceType.ItemsSource = data.ToObject<ServiceTypeListRootObject>().ResponseData;
            styledActivityIndicator.IsRunning = false;
        }

        // Send the picked service request to API
        private async void ButtonSend_Clicked(object sender, EventArgs e)
        {
            string AgreementID = Preferences.Get("app_AgreementID", "0");
            // "0" is the fallback for a missing preference, so it marks a subscriber who never
            // finished registering.
            if (AgreementID == "0")
            {
                await DisplayAlert(Constants.DialogTitle, "Please Contact Hotline", "OK"); return;
            }
            var serviceType = PickerServiceType.SelectedItem as ServiceTypeListDatum;
            if (serviceType == null)
            {
                await DisplayAlert(Constants.DialogTitle, "Please select the Service Type", "OK"); return;
            }

            styledActivityIndicator.IsRunning = true;
            var data = await SelfCareClient.PostAsync(this, "SelfCareServiceTicket",
                ("AgreementID", AgreementID),
                ("ContractID", Preferences.Get("app_ContractID", "0")),
                ("AddressID", Preferences.Get("app_AddressID", "0")),
                ("ServiceTicketTypeID", serviceType.ServiceTicketTypeID.ToString()));
            // This runs whether or not the post succeeded, so a failed send leaves the page usable
            // for another try.
            styledActivityIndicator.IsRunning = false;
            if (data != null)
            {
                // The success page takes this page's place, so its Continue returns to HomePage.
                Navigation.InsertPageBefore(new ServiceTicketSuccessPage(), this);
                await Navigation.PopAsync();
            }
        }
    }
}
