using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARVEDOR.Views
{
    /// <summary>
    /// Posts a SelfCare API call as PaymentPage does: form-url-encoded to Constants.BaseURI + name.
    /// </summary>
    static class SelfCareClient
    {
        /// <summary>
        /// Returns the reply when its ResponseCode is "0000"; on any failure shows PaymentPage's
        /// alert for it on the page and returns null.
        /// </summary>
        public static async Task<JObject> PostAsync(Page page, string name, params (string Key, string Value)[] fields)
        {
            string message;
            try
            {
                using var _httpClient = new HttpClient();
                _httpClient.BaseAddress = new Uri(Constants.BaseURI);
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Basic YOUR_ACCESS_TOKEN");

                FormUrlEncodedContent fdata = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value)));
                using HttpResponseMessage result = await _httpClient.PostAsync(name, fdata);

                if (result.IsSuccessStatusCode)
                {
                    JObject data = JObject.Parse(await result.Content.ReadAsStringAsync());
                    if ((string)data["ResponseCode"] == "0000")
                        return data;
                    message = "Please check the Agreement Number and Retry";
                }
                else
                {
                    message = "API call fail. Please check your Internet Connection";
                }
            }
            catch (Exception)
            {
                message = "Exception : Please contact Service Provider";
            }
            await page.DisplayAlert(Constants.DialogTitle, message, "OK");
            return null;
        }
    }
}
