/*
 * Registers a subscriber from this page. The register button handler checks the agreement number
 * and mobile number entries, posts them form-encoded to the SelfCareSubscriber endpoint and reads
 * a JSON reply. A ResponseCode of "0000" saves the returned IDs, agreement number and customer
 * name to Preferences, then replaces this page with a success page. Any other code pushes an error
 * page. The activity indicator starts once the checks pass, and every outcome stops it before
 * showing its dialog or page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        public RegisterPage()
        {
            InitializeComponent();

            // The labels are set after InitializeComponent because that call creates the named
            // controls; before it they are null.
            LabelCompanyName.Text = Constants.CompanyLongName;
            LabelAppVersion.Text = Constants.AppVersion;
        }

        /// <summary>
        /// Each check returns after its alert, so only the first rule that fails is reported.
        /// </summary>
        private async void ButtonRegister_Clicked(object sender, EventArgs e)
        {
            // check if agreement no & mobileno filled
            if (string.IsNullOrWhiteSpace(AgreementNoEntry.Text))
            {
                await DisplayAlert(Constants.DialogTitle, "Please enter your Agreement Number", "OK");
                return;
            }
            if (string.IsNullOrWhiteSpace(MobileNoEntry.Text))
            {
                await DisplayAlert(Constants.DialogTitle, "Please enter your Mobile Number", "OK");
                return;
            }

            // Only a minimum length is enforced here; longer entries pass, and their characters
            // are not checked.
            if (AgreementNoEntry.Text.Length < Constants.AgreementNoLength)
            {
                await DisplayAlert(Constants.DialogTitle, "Please enter valid Agreement Number", "OK");
                return;
            }

            // The mobile number must be exactly 10 characters, so 9 or 11 are rejected; digits are
            // not checked.
            if (MobileNoEntry.Text.Length != 10)
            {
                await DisplayAlert(Constants.DialogTitle, "Please enter valid Mobile Number", "OK");
                return;
            }

            styledActivityIndicator.IsRunning = true;

            // Get subscriber detail from subscriber register c management agent
            try
            {
                // The client, request and response are disposed when the try block is left, after
                // all awaits inside it finish.
                using var client = new HttpClient();
                client.BaseAddress = new Uri(Constants.BaseURI);
                client.DefaultRequestHeaders.Add("Authorization", "Basic <API_CREDENTIALS>");

                using var request = new HttpRequestMessage(HttpMethod.Post, "SelfCareSubscriber");
                var collection = new[] {
                    new KeyValuePair<string, string>("AgreementNo", AgreementNoEntry.Text),
                    new KeyValuePair<string, string>("MobileNo", MobileNoEntry.Text)
                };

                // The body carries the AgreementNo and MobileNo fields as
                // application/x-www-form-urlencoded data.
                request.Content = new FormUrlEncodedContent(collection);

                using var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // convert to json object
                    dynamic status = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync());

                    // The parsed reply is a dynamic Newtonsoft token tree, so a missing key throws
                    // at runtime and is handled by the catch below.
                    if ((string)status["ResponseCode"].Value == "0000")
                    {
                        // save daltetec detail to preferences
                        Preferences.Set("app_AgreementID", Convert.ToString(status["ResponseData"]["AgreementID"].Value));
                        // Convert.ToString makes sure Preferences.Set gets a string whatever JSON
                        // type the IDs arrive as.
                        Preferences.Set("app_ContractID", Convert.ToString(status["ResponseData"]["ContractID"].Value));
                        Preferences.Set("app_AddressID", Convert.ToString(status["ResponseData"]["AddressID"].Value));
                        Preferences.Set("app_AgreementNo", status["ResponseData"]["AgreementNo"].Value);
                        Preferences.Set("app_CustomerName", status["ResponseData"]["CustomerName"].Value);

                        styledActivityIndicator.IsRunning = false;

                        // navigate to
                        Navigation.InsertPageBefore(new RegisterSuccessPage(), this);
                        // Inserting the success page before this one and then popping swaps them,
                        // so going back does not return to registration.
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        styledActivityIndicator.IsRunning = false;
                        // The error page is pushed on top, so going back returns to this form with
                        // its entries kept.
                        await Navigation.PushAsync(new RegisterErrorPage());
                    }
                }
                else
                {
                    styledActivityIndicator.IsRunning = false;
                    await DisplayAlert(Constants.DialogTitle, "API call fail. Please check your Internet Connection", "OK");
                }
            }
            catch (Exception ex)
            {
                // Unable to create subscriber
                styledActivityIndicator.IsRunning = false;
                // Failures in the request, JSON parsing or navigation all end here, and the
                // exception details are not shown.
                await DisplayAlert(Constants.DialogTitle, "Exception : Please contact Service Provider", "OK");
            }
        }
    }
}
