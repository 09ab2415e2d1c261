/*
 * Signs a user in against a web service and keeps the session on the device. The login button
 * handler checks connectivity and both fields, builds a User and passes it to Get_Login, which
 * posts it as JSON and parses the reply into a UserLogin. On success the handler copies the reply
 * into static fields on App, saves credentials and profile values to SecureStorage and swaps the
 * main page. Otherwise it shows the server message and may open a link the server supplies.
 * OnAppearing reads the saved user name and password back into the fields, so a stored login
 * prefills the next visit.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Versioning;
using System.Text;
using System.Threading.Tasks;
using AppName.GalmeniaViews;
using AppName.Core;
using AppName.Models;
using AppName.Services;
using AppName.Services.Implementations;
using Acr.UserDialogs;
using Newtonsoft;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using Version = Xamarin.Essentials.VersionTracking;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Holds the link from a failed login reply; it is set only when the server returns a
        /// non-empty LinkApplication.
        /// </summary>
        string strLinkApplication;

        public LoginPage()
        {
            InitializeComponent();
        }

        private async void btnLogin_Clicked(object sender, EventArgs e)
        {

           

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید",
                    "دوباره تلاش کن");

                // Calling the handler again repeats the check, so the alert reappears after each
                // dismissal until the device reports internet access; the call is not awaited.
                btnLogin_Clicked(null, null);
                return;
            }

            // Password is checked before user name, so when both are empty the password box gets
            // focus.
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                txtPassword.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtUserName.Text))
            {
                txtUserName.Focus();
                return;
            }
           
            try
            {
                User user = new User();
                user.Username = txtUserName.Text;
                user.Password = txtPassword.Text;
                // The device identifier comes from a platform service resolved through
                // DependencyService.
                user.DeviceInfo = DependencyService.Get<IDevice>().GetIden();
                // These fixed IDs and the App version string go with every login request.
                user.CompanyID = 2;
                user.PlatFormID = 2;
                user.VersionString = App._Version;

                using (var dlg =
                    UserDialogs.Instance.Loading("درحال ورود")
                )
                {
                    // Short pause before the network call, inside the loading dialog that the
                    // using block dismisses on exit, including on the early returns.
                    await Task.Delay(300);

                    UserLogin itmLogin = await Get_Login(user);

                    // An empty response body deserializes to null, which is reported as the server
                    // being unreachable.
                    if (itmLogin == null)
                    {
                        await DisplayAlert("عدم دسترسی به سرور", "عدم دسترسی به سرور",
                            "بله");

                        return;
                    }

                    // An intValue of 1 marks success and stringValue then holds the user code; for
                    // any other value stringValue holds the message shown below.
                    if (itmLogin.intValue == 1)
                    {
                        App._UserCode = itmLogin.stringValue;
                        App._UserName = txtUserName.Text;
                        App._Family = itmLogin.Family;
                        App._Mobile = itmLogin.Mobile;
                        App._Email = itmLogin.Email;
                        // Missing approval flags become false.
                        App._EmailApprove = itmLogin.EmailApprove.GetValueOrDefault();
                        App._MobileApprove = itmLogin.MobileApprove.GetValueOrDefault();

                        // SecureStorage stores strings, so null profile values are saved as empty
                        // strings and booleans as their text, such as "False".
                        await SecureStorage.SetAsync("txtFamily", itmLogin.Family == null ? "" : itmLogin.Family);
                        await SecureStorage.SetAsync("txtMobile", itmLogin.Mobile == null ? "" : itmLogin.Mobile);
                        await SecureStorage.SetAsync("txtUserName", txtUserName.Text);
                        await SecureStorage.SetAsync("txtPassword", txtPassword.Text);
                        await SecureStorage.SetAsync("UserCode", App._UserCode);
                        await SecureStorage.SetAsync("_Email", itmLogin.Email == null ? "" : itmLogin.Email);
                        await SecureStorage.SetAsync("_EmailApprove", itmLogin.EmailApprove.GetValueOrDefault().ToString());
                        await SecureStorage.SetAsync("_MobileApprove", itmLogin.MobileApprove.GetValueOrDefault().ToString());
                        await SecureStorage.SetAsync("strPath", FileSystem.AppDataDirectory);


                        // Replacing MainPage leaves this page; the method returns right after.
                        Application.Current.MainPage = new MainPage();

                      


                        return;
                    }

                    await DisplayAlert("خطا", itmLogin.stringValue,
                        "بله");

                    // A link in a failed reply hides the login button, so no further attempt can
                    // be made from this page, then opens the link in the browser when online.
                    if (!string.IsNullOrEmpty(itmLogin.LinkApplication))
                    {
                        btnLogin.IsVisible = false;
                        strLinkApplication = itmLogin.LinkApplication;

                        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        { 
                            await Browser.OpenAsync(strLinkApplication);
                        }
                       
                    }


                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including those rethrown by Get_Login, is reported to the error
                // service with the current App user name before an alert is shown.
                await ApplicationMethod.SendError(new ApplicationError()
                    {Code = "0", Descr = ex.Message + " - Inner:" + ex.InnerException, Title = "ErrorClassApp"
                        , UserName =  App._UserName
                    });

                await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت",
                    "بله");
            }

            return;
        }

        protected override async void OnAppearing()
        {
            try
            {
                // GetAsync yields null when nothing has been saved, leaving the fields empty; any
                // storage exception is swallowed so the page still appears.
                txtUserName.Text = await SecureStorage.GetAsync("txtUserName");
                txtPassword.Text = await SecureStorage.GetAsync("txtPassword");
                lblVersion.Text = AppInfo.VersionString + " نسخه ";

                return;
            }

            catch
            {
            }
        }

        public async Task<UserLogin> Get_Login(User entity)
        {
            try
            {
                // A new HttpClient is created for each call.
                HttpClient client = new HttpClient();
                var objData = new StringContent(JsonConvert.SerializeObject(entity),
                    Encoding.UTF8, "application/json");

                HttpResponseMessage response =
                    await client.PostAsync(App._strUrl + "/UserLogin", objData);

                // EnsureSuccessStatusCode throws for non-2xx codes, which lands in the catch; this
                // branch runs only for a 2xx other than 200, and it alerts and retries the same
                // request recursively until a 200 arrives.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await DisplayAlert("عدم دسترسی به سرور", "عدم دسترسی به سرور\nدوباره سعی کنید",
                        "دوباره تلاش کن");
                    return await Get_Login(entity);
                }
                else
                {
                    return JsonConvert.DeserializeObject<UserLogin>(await response.Content.ReadAsStringAsync()
                    );
                }
            }
            catch (Exception e)
            {
                // The error is reported and then rethrown, so the button handler shows its own
                // alert.
                await ApplicationMethod.SendError(new ApplicationError()
                    {Code = "0", Descr = e.Message + " - Inner:" + e.InnerException, Title = "ErrorClassApp"
                        , UserName =  App._UserName
                    });

                throw;
            }

          
           
        }

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Closes this page when it was pushed modally.
            await Navigation.PopModalAsync();
        }
    }
}
