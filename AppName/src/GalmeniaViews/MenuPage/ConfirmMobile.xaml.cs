/*
 * Runs a two-step mobile confirmation page. The first press of btnSend checks the number in
 * txtMobile and posts it to the UserMobileRequired endpoint; if that succeeds, the number field is
 * locked, the code box is shown and the button is relabelled. The second press posts the entered
 * code and the same number to UserApprovalCodeCheck through Get_Code. Both requests send JSON to
 * App._strUrl and read a boolean reply. When the code is approved, the number is saved in
 * App._Mobile and SecureStorage, and the app returns to MainPage.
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
    public partial class ConfirmMobile : ContentPage
    {
        public ConfirmMobile()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Prefills the field from App._Mobile, so a number saved earlier shows when the page
            // opens.
            txtMobile.Text = string.IsNullOrEmpty(App._Mobile) ? "" : App._Mobile;
        }
        private async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Closing replaces the whole root page with a new MainPage rather than popping
            // navigation.
            Application.Current.MainPage = new MainPage();
        }
        private async void btnSend_Clicked(object sender, EventArgs e)
        {
            if (btnSend.Text == "ارسال کد")
            {
                if (string.IsNullOrEmpty(txtConfirmCode.Text))
                {
                    txtConfirmCode.Focus();
                    return;
                }
                ulong pCode = 0;
                // A non-numeric code fails TryParse and leaves pCode at 0, so the press is ignored
                // without a message; an all-zero code such as "0000" is ignored the same way.
                ulong.TryParse(txtConfirmCode.Text, out pCode);
                if (pCode == 0)
                    return;
                UserApprovalCodeCheck entity = new UserApprovalCodeCheck() { Code = txtConfirmCode.Text, UserCode = App._UserCode, Username = App._UserName, Mobile = txtMobile.Text, MobileCheck = true, EmailCheck = false, Email = "" };
                if (!await Get_Code(entity))
                {
                    await DisplayAlert("خطا", "کد تأیید صحیح نمی باشد .", "بله");
                    return;
                }
                // The approval flag is stored only after the server has answered true.
                await SecureStorage.SetAsync("_MobileApprove", "true");
                App._Mobile = txtMobile.Text;
                await SecureStorage.SetAsync("txtMobile", App._Mobile);
                await DisplayAlert("اطلاع", "عملیات با موفقیت انجام شد .", "بله");
                Application.Current.MainPage = new MainPage();
                return;
            }
            if (string.IsNullOrEmpty(txtMobile.Text))
            {
                txtMobile.Focus();
                return;
            }
            // Only 11-character input passes, for example "09123456789"; the parse below then
            // quietly rejects any input containing letters.
            if (txtMobile.Text.Length != 11)
            {
                txtMobile.Focus();
                return;
            }
            ulong Mobile = 0;
            ulong.TryParse(txtMobile.Text, out Mobile);
            if (Mobile == 0)
                return;
            UserMobileRequired req = new UserMobileRequired
            {
                Mobile = txtMobile.Text,
                UserCode = App._UserCode,
                Username = App._UserName
            };
            if (!await Get_Info(req))
            {
                await DisplayAlert("خطا", "ارسال کد با خطا انجام شد", "بله");
                return;
            }
            // Locking the number means the code is later checked against the same number that
            // received it.
            txtMobile.IsEnabled = false;
            txtConfirmCode.IsVisible = true;
            btnSend.Text = "ارسال کد";
        }
        public async Task<bool> Get_Info(UserMobileRequired entity)
        {
            try
            {
                var httpClient = new HttpClient();
                // This sets the process-wide protocol list on ServicePointManager each time the
                // method runs.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(entity), System.Text.Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(App._strUrl + "/UserMobileRequired", content);
                // EnsureSuccessStatusCode throws for non-success statuses, which end in the catch.
                // Only a success status other than 200 reaches this branch, which shows an alert
                // and calls Get_Info again with the same entity.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await DisplayAlert("خطا", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_Info(entity);
                }
                // The body is read as a JSON boolean such as "true"; a body that is not a boolean
                // throws and ends in the catch.
                return JsonConvert.DeserializeObject<bool>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
            catch (Exception ex)
            {
                // Failures are reported through ApplicationMethod.SendError with the exception
                // message and inner exception, then returned as a refused request.
                ApplicationError error = new ApplicationError()
                {
                    Code = "0",
                    Descr = ex.Message + " - Inner:" + ex.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                };
                await ApplicationMethod.SendError(error);
                return false;
            }
        }
        /// <summary>
        /// Follows the same steps as Get_Info against UserApprovalCodeCheck; the caller treats
        /// false as a wrong code.
        /// </summary>
        public async Task<bool> Get_Code(UserApprovalCodeCheck entity)
        {
            try
            {
                var httpClient = new HttpClient();
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(entity), System.Text.Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(App._strUrl + "/UserApprovalCodeCheck", content);
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await DisplayAlert("خطا", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_Code(entity);
                }
                return JsonConvert.DeserializeObject<bool>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
            catch (Exception)
            {
                // Unlike Get_Info, this method does not report errors, so any exception reads to
                // the user as a rejected code.
                return false;
            }
        }
    }
}
