/*
 * Runs a two-step email verification page. The first tap checks the email's format and posts it to
 * the server's UserEmailRequired endpoint. If the server returns true, the page locks the email
 * field, shows the code entry and relabels the button. The next tap sees that label, posts the
 * entered code to UserApprovalCodeCheck and, on true, saves the approval flag and email in
 * SecureStorage, updates App._Email and returns to MainPage. Both HTTP helpers post the entity as
 * JSON to App._strUrl plus an endpoint and read back a JSON boolean.
 */
using AppName.Core;
using AppName.Models;
using AppName.Services.Implementations;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews.MenuPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmEmail : ContentPage
    {
        public ConfirmEmail()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Prefills the field with the stored email, or leaves it empty when none is stored.
            txtEmail.Text = App._Email == null ? "" : App._Email;
        }

        private async void OnLoginTapped(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Leaves the page by replacing the app's root page with a new MainPage, so a half-finished
        /// verification is dropped.
        /// </summary>
        private async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            Application.Current.MainPage = new MainPage();
        }

        private async void btnSend_Clicked(object sender, EventArgs e)
        {
            // The button label acts as the step flag: it only has this text after the send step at
            // the end of this method succeeds, so the first tap skips this branch.
            if (btnSend.Text == "ارسال کد")
            {
                if (string.IsNullOrEmpty(txtConfirmCode.Text))
                {
                    txtConfirmCode.Focus();
                    return;
                }
                else
                {
                    ulong value = 0;

                    // Non-numeric, negative, too large or zero input all leave value at 0 and end
                    // the tap silently; "0042" passes as 42, but the original text is what gets
                    // sent.
                    ulong.TryParse(txtConfirmCode.Text, out value);
                    if (value == 0)
                        return;
                }
                // Only the email check is requested here, so the mobile fields are sent blank with
                // their check flag false.
                if (!await Get_Code(new UserApprovalCodeCheck() { Code = txtConfirmCode.Text, EmailCheck = true, Email = txtEmail.Text, Mobile = "", MobileCheck = false, UserCode = App._UserCode, Username = App._UserName }))
                {
                    await DisplayAlert("خطا", "کد تأیید صحیح نمی باشد .", "بله");
                    return;
                }

                await Xamarin.Essentials.SecureStorage.SetAsync("_EmailApprove", "true");
                App._Email = txtEmail.Text;
                await Xamarin.Essentials.SecureStorage.SetAsync("_Email", App._Email);

                await DisplayAlert("اطلاع", "عملیات با موفقیت انجام شد .", "بله");
                Application.Current.MainPage = new MainPage();

                return;
            }
            // These guards return without any message to the user.
            if (string.IsNullOrEmpty(txtEmail.Text))
                return;

            if (txtEmail.Text.Length < 4)
                return;

            var email = txtEmail.Text;
            Regex reg = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

            Match match = reg.Match(email);
            if (!match.Success)
                return;

            UserEmailRequired entity = new UserEmailRequired() { Email = txtEmail.Text, UserCode = App._UserCode, Username = App._UserName};
            if (!await Get_Info(entity))
            {
                await DisplayAlert("خطا", "ارسال کد با خطا انجام شد", "بله");
                return;
            }
            // Locking the field keeps the email sent with the code check the same as the one the
            // code was sent to.
            txtEmail.IsEnabled = false;
            txtConfirmCode.IsVisible = true;
            btnSend.Text = "ارسال کد";
        }

        public async Task<bool> Get_Code(UserApprovalCodeCheck entity)
        {
            try
            {
                HttpClient client = new HttpClient();

                StringContent httpContent = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                HttpResponseMessage Response = await client.PostAsync(App._strUrl + "/UserApprovalCodeCheck", httpContent);

                // EnsureSuccessStatusCode throws for non-2xx replies, and the catch turns that
                // into false. This branch therefore only runs for other 2xx codes such as 204, and
                // it then resends the same entity with no limit on repeats.
                if (Response.EnsureSuccessStatusCode().StatusCode != HttpStatusCode.OK)
                {
                    await DisplayAlert("خطا", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_Code(entity);
                }
                var result = await Response.Content.ReadAsStringAsync().ConfigureAwait(false);

                // A body that is not a JSON boolean throws here and yields false.
                return JsonConvert.DeserializeObject<bool>(result);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public async Task<bool> Get_Info(UserEmailRequired entity)
        {
            try
            {
                HttpClient client = new HttpClient();

                StringContent httpContent = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                HttpResponseMessage Response = await client.PostAsync(App._strUrl + "/UserEmailRequired", httpContent);

                if (Response.EnsureSuccessStatusCode().StatusCode != HttpStatusCode.OK)
                {
                    await DisplayAlert("خطا", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_Info(entity);
                }
                var result = await Response.Content.ReadAsStringAsync().ConfigureAwait(false);

                return JsonConvert.DeserializeObject<bool>(result);
            }
            catch (Exception ex)
            {
                // Unlike Get_Code, this reports the exception message and inner exception through
                // ApplicationMethod.SendError before returning false.
                await ApplicationMethod.SendError(new ApplicationError() { Code = "0", Descr = ex.Message + " - Inner:" + ex.InnerException, Title = "ErrorClassApp", UserName = App._UserName});
                return false;
            }
        }
    }
}
