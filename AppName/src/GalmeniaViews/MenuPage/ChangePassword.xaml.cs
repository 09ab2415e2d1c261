/*
 * Lets the signed-in user choose a new password, checks it on the page, posts it as JSON to the
 * server's UserChangePassword endpoint and acts on the boolean reply. The click handler validates
 * the two entries, builds the request from the app-wide user code and name, then awaits Get_Info.
 * On true it stores the new password and returns to MainPage.
 */
using AppName.Core;
using AppName.Models;
using AppName.Services.Implementations;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews.MenuPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePassword : ContentPage
    {
        public ChangePassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns silently unless the password has at least six characters and matches the
        /// confirmation entry.
        /// </summary>
        private async void btnSend_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtPassword.Text)) return;
            if (txtPassword.Text.Length < 6) return;
            if (txtPassword.Text != passwordEntry.Text) return;

            UserChangePassword user = new UserChangePassword
            {
                NewPassword = txtPassword.Text,
                UserCode = App._UserCode,
                Username = App._UserName
            };
            if (await Get_Info(user))
            {
                await DisplayAlert("اطلاع", "تغییر رمز با موفقیت انجام شد", "بله");
                // Updates the SecureStorage key "txtPassword" so the stored value matches the
                // server after a successful change.
                await SecureStorage.SetAsync("txtPassword", txtPassword.Text);
                Application.Current.MainPage = new MainPage();

            }
            else
                await DisplayAlert("اطلاع", "تغییر رمز با خطا انجام شد", "بله");
        }

        public async Task<bool> Get_Info(UserChangePassword entity)
        {
            try
            {
                HttpClient client = new HttpClient();
                // Sets TLS 1.2 for the whole process before the request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var UserSerialized = JsonConvert.SerializeObject(entity);
                var stringContent = new StringContent(UserSerialized, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(App._strUrl + "/UserChangePassword", stringContent);
                // EnsureSuccessStatusCode throws on any non-2xx status, so that case goes to the
                // catch and returns false. This branch runs only for a 2xx status other than 200,
                // and after the alert it retries recursively with no limit.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await DisplayAlert("خطا", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_Info(entity);
                }
                string Result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Expects the body to be a JSON boolean such as "true".
                return JsonConvert.DeserializeObject<bool>(Result);
            }
            catch (Exception ex)
            {
                // Reports the failure with the user name before returning false.
                await ApplicationMethod.SendError(new ApplicationError { Code = "0", Title = "ErrorClassApp", Descr = ex.Message + " - Inner:" + ex.InnerException, UserName = App._UserName });
                return false;
            }
        }

        /// <summary>
        /// Leaves the page without sending anything.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MainPage();
        }
    }

}
