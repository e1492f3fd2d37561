/*
 * Looks up the amount due for the agreement ID saved in device preferences and passes it on to an
 * online payment page. The search button clears the message and amount labels. It then posts the
 * ID to a remote service and fills the labels from the JSON reply. The pay button stops while the
 * amount label is an empty string. Otherwise it builds a query-string URL from the stored customer
 * details and that amount, stores it in Constants.PaymentURI and pushes PaymentWebPage, so a
 * successful search has to come first.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentPage : ContentPage
    {
        public PaymentPage()
        {
            InitializeComponent();
            LabelCompanyName.Text = Constants.CompanyLongName;
        }

        // Clear Error text  and Display current Due from API
        private void ButtonSearch_Clicked(object sender, EventArgs e)
        {
            // Clearing first means that a failed lookup leaves the amount empty, and an empty
            // amount blocks ButtonPayOnline_Clicked.
            doClearText();
            doDisplayDue();
        }

        // Refresh API due field Text
        async void doDisplayDue()
        {
            styledActivityIndicator.IsRunning = true;
            // When no ID has been saved, the fallback "0" is treated as an unregistered user, and
            // the method stops before any request.
            string AgreementID = Preferences.Get("app_AgreementID", "0");

            if (AgreementID == "0")
            {
                styledActivityIndicator.IsRunning = false;
                await DisplayAlert(Constants.DialogTitle, "Please Contact Hotline", "OK"); return;
            }

            // There is no finally block, so each exit path below stops the activity indicator
            // itself before showing its alert.
            try
            {
                using var _httpClient = new HttpClient();
                _httpClient.BaseAddress = new Uri(Constants.BaseURI);
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Basic YOUR_ACCESS_TOKEN");

                using HttpRequestMessage _httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, "SelfCareSubscriberDue");
                // The request body carries a single form-urlencoded field named AgreementID.
                _httpRequestMessage.Content = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("AgreementID",AgreementID) });
                using HttpResponseMessage result = await _httpClient.SendAsync(_httpRequestMessage);
                
                if (result.IsSuccessStatusCode)
                {
                    dynamic data = JsonConvert.DeserializeObject(await result.Content.ReadAsStringAsync());
                    // "0000" is the only response code taken as success. Any other code leaves the
                    // message and amount labels as they were cleared.
                    if ((string)data["ResponseCode"].Value == "0000")
                    {
                        LabelLastPayDetail.Text = data["ResponseData"]["LastPayDetail"].Value;
                        LabelMessage.Text = "Total amount payable";
                        LabelAmount.Text = data["ResponseData"]["DueAmount"].Value;
                        styledActivityIndicator.IsRunning = false;
                    }
                    else
                    {
                        styledActivityIndicator.IsRunning = false;
                        await DisplayAlert(Constants.DialogTitle, "Please check the Agreement Number and Retry", "OK");
                    }
                }
                else
                {
                    styledActivityIndicator.IsRunning = false;
                    await DisplayAlert(Constants.DialogTitle, "API call fail. Please check your Internet Connection", "OK");
                }
            }
            catch (Exception e)
            {
                styledActivityIndicator.IsRunning = false;
                // The exception details are not shown. An error in deserialising or reading a
                // field through dynamic ends up here too.
                await DisplayAlert(Constants.DialogTitle, "Exception : Please contact Service Provider", "OK");
            }
        }

        // Clear Error/Message
        void doClearText()
        {
            LabelMessage.Text = "";
            LabelAmount.Text = "";
        }

        // Navigate To Payhere
        private void ButtonPayOnline_Clicked(object sender, EventArgs e)
        {
            styledActivityIndicator.IsRunning = true;
            if (LabelAmount.Text == "") { styledActivityIndicator.IsRunning = false; DisplayAlert(Constants.DialogTitle, "Please check your due before pay online ", "OK"); return; }
            // Each value is percent-escaped, so an amount of "1,250.00" is sent as "1%2C250.00".
            // SubscriberID carries the agreement ID, and AgreementNo carries a separately stored
            // number.
            string URL = "https://selfcare.example/Payment.aspx?" + "SubscriberName=" + Uri.EscapeDataString(Preferences.Get("app_CustomerName","Not Registerd Customer...") ?? "")
                    + "&SubscriberDue=" + Uri.EscapeDataString(LabelAmount.Text ?? "")
                    + "&SubscriberID=" + Uri.EscapeDataString(Preferences.Get("app_AgreementID", "0") ?? "")   //Agreement ID
                    + "&AgreementNo=" + Uri.EscapeDataString(Preferences.Get("app_AgreementNo", "0") ?? "");
            
            styledActivityIndicator.IsRunning = false;
            // The URL is set before the push so that it is already in place when the payment page
            // is created.
            Constants.PaymentURI = URL;
            Navigation.PushAsync(new PaymentWebPage());        
        }
    }
}
