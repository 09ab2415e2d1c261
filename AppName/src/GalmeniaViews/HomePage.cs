/*
 * Shows a student's classes and whether their email and mobile are confirmed, and routes each
 * class button to the matching class page. OnAppearing first checks connectivity, then reads two
 * approval flags from SecureStorage, then loads the class list through Get_Classes and binds it to
 * lstView_Classes. Get_Classes posts the user code and name stored on App and returns null on any
 * exception, and both OnAppearing and the refresh handler treat null as a reason to alert and
 * start OnAppearing again. The class buttons read a StudentClasses item from their
 * CommandParameter, copy some of its values into App's static fields, and push a page while a
 * loading mask is shown.
 */
using AppName.Models;
using AppName.Services;
using AppName.Services.Implementations;
using AppName.GalmeniaViews.MenuPage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using Xamarin.Forms.Internals;
using AppName.Core;
using System.Net;
using System.Net.Security;
using Acr.UserDialogs;

namespace AppName.GalmeniaViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePage : ContentPage
	{
		public HomePage()
		{
			
			InitializeComponent();
			// The Persian title is what the navigation bar shows for this page.
			Title = "خانه";
		}

        protected override async void OnAppearing()
        {
            try
            {
                // When offline, the alert is awaited and then OnAppearing is called again without
                // being awaited, so the check repeats each time the alert is dismissed until a
                // connection is present.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\n" + "دوباره سعی کنید", "دوباره تلاش کن");
                    OnAppearing();
                    return;
                }
                base.OnAppearing();
                // bool.Parse throws if the stored value is null or is not "True" or "False" in any
                // casing. That exception skips the rest of the method, so the class list is not
                // loaded, and the error is reported by the catch below.
                var _resEmailApprove = bool.Parse(await SecureStorage.GetAsync("_EmailApprove"));
                if (_resEmailApprove)
                {
                    isEmailApprove.Text = "ایمیل شما تائید شده است.";
                    // The button is disabled only in the approved branch. Nothing here re-enables
                    // it, so a later refresh that reads false leaves it as it was.
                    btnConfirmEmail.IsEnabled = false;
                }
                else
                {
                    isEmailApprove.Text = "ایمیل شما تائید نشده است.";
                }
                var _resMobileApprove = bool.Parse(await SecureStorage.GetAsync("_MobileApprove"));
                isMobileApprove.Text = await SecureStorage.GetAsync("_MobileApprove");
                if (_resMobileApprove)
                {
                    isMobileApprove.Text = "موبایل شما تائید شده است.";
                    btnConfirmMobile.IsEnabled = false;
                }
                else
                {
                    isMobileApprove.Text = "موبایل شما تائید نشده است.";
                }
                // This request uses the user code and name held in App's static fields, which must
                // already be set.
                var _res = await Get_Classes(new UserCodeModel() { UserCode = App._UserCode, Username = App._UserName });
                if (_res == null )
                {
                    await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\n" + "دوباره سعی کنید", "دوباره تلاش کن");
                    OnAppearing();
                    return;
                }
                // ToList makes a new list from the result before it is bound.
                lstView_Classes.ItemsSource = _res.ToList();
            }
            catch (Exception ex)
            {
                // Exceptions from this handler are only reported. The page stays as it was, and no
                // alert is shown.
                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = ex.Message + " - Inner:" + ex.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
            }
        }
        /// <summary>
        /// Posts the user code and name as JSON to the StudentClasses endpoint. Returns the classes
        /// with their display flags filled in, or null when the request fails.
        /// </summary>
        public async Task<List<StudentClasses>> Get_Classes(UserCodeModel entity)
        {
            try
            {
                var _httpClient = new HttpClient();
                // This sets the protocols for the whole process, not only for this client, before
                // the post is made.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                       SecurityProtocolType.Tls11 |
                                       SecurityProtocolType.Tls12;
                var resContent = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(App._strUrl + "/StudentClasses", resContent);
                // EnsureSuccessStatusCode throws on any non-2xx status, and that case goes to the
                // catch. This branch runs only for a 2xx response other than 200 OK, and the
                // retry's result is returned.
                if (response.EnsureSuccessStatusCode().StatusCode != HttpStatusCode.OK)
                {
                    await DisplayAlert("عدم دسترسی به سرور", "عدم دسترسی به سرور\n" + "دوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_Classes(entity);
                }
                // The body is deserialized as a JSON array. Each item's three flags are then
                // copied into string fields as the lowercase text "true" or "false"; for example,
                // HasVideo false gives strHasVideo "false".
                var classList = JsonConvert.DeserializeObject<List<StudentClasses>>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                foreach (var itmClass in classList)
                {
                    if (itmClass.HasVideo == false)
                        itmClass.strHasVideo = "false";
                    else
                        itmClass.strHasVideo = "true";
                    if (itmClass.HasOffline == false)
                        itmClass.strHasOffline = "false";
                    else
                        itmClass.strHasOffline = "true";
                    if (itmClass.HasOnline == false)
                        itmClass.strHasOnline = "false";
                    else
                        itmClass.strHasOnline = "true";


                }
                return classList;
            }
            catch (Exception exp)
            {
                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = exp.Message + " - Inner:" + exp.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
                // Returns null after reporting, so the caller alerts and retries as with no network.
                return null;

            }
        }
        private async void btnOfflineClassRecorded_Click(object sender, EventArgs e)
        {
            try
            {
                // If the sender is not a Button, or its CommandParameter is not a StudentClasses,
                // the cast throws and the catch reports the error.
                var itmClass = (StudentClasses)(sender as Button).CommandParameter;
                App._TeacherName = itmClass.ClassTeacher;
                App._ClassID = itmClass.ClassID;
                // The loading mask stays up for the 300 ms delay and for the push, and it is
                // disposed when the using block ends, even if the push throws.
                using (UserDialogs.Instance.Loading("درحال دریافت اطلاعات", null, null, true, MaskType.Black))
                {
                    await Task.Delay(300);
                    await Navigation.PushAsync(new Offline_ClassesDownload(itmClass));
                }
            }

            catch (Exception ex)
            {
                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = ex.Message + " - Inner:" + ex.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
                // Unlike the other class handlers, this one also writes the message and stack
                // trace to the console.
                Console.WriteLine(ex.Message + " - ClassApp");
                Console.WriteLine(ex.StackTrace + " - ClassApp");
            }

        }
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {

        }
        /// <summary>
        /// This public handler forwards to the private one without awaiting it. Errors are still
        /// handled inside btnClassRecorded_Clicked's own try/catch.
        /// </summary>
        public async void call_btnClassRecorded_Clicked(object sender, EventArgs e)
        {
            btnClassRecorded_Clicked(sender, e);

        }
        private async void btnClassRecorded_Clicked(object sender, EventArgs e)
        {
            try
            {
                var itmClass = (StudentClasses)(sender as Button).CommandParameter;
                // Only the teacher name is stored here. App._ClassID keeps whatever value the
                // offline or online handler last set.
                App._TeacherName = itmClass.ClassTeacher;
                using (UserDialogs.Instance.Loading("درحال دریافت اطلاعات", null, null, true, MaskType.Black))
                {
                    await Task.Delay(300);
                    await Navigation.PushAsync(new ListOfRecordingPage(itmClass));
                }
            }

            catch (Exception exp)
            {

                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = exp.Message + " - Inner:" + exp.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });

            }
        }
        private async void btnOnlieClass_Clicked(object sender, EventArgs e)
        {
            try
            {
                var itmClass = (StudentClasses)(sender as Button).CommandParameter;
                App._TeacherName = itmClass.ClassTeacher;
                // Like the offline handler, this stores both the teacher name and the class ID
                // before opening the meeting page.
                App._ClassID = itmClass.ClassID;
                using (UserDialogs.Instance.Loading("درحال دریافت اطلاعات", null, null, true, MaskType.Black))
                {
                    await Task.Delay(300);
                    await Navigation.PushAsync(new LoginInAdobeMeetingURL(itmClass));
                }
            }

            catch (Exception exp)
            {

                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = exp.Message + " - Inner:" + exp.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });

            }
        }

        /// <summary>
        /// There is no try/catch here. Get_Classes catches its own exceptions and returns null, and
        /// the null case falls back to the full OnAppearing flow, which reads the approval flags
        /// again.
        /// </summary>
        private async void btnRefresh_Clicked(object sender, EventArgs e)
        {
            var _res = await Get_Classes(new UserCodeModel() { UserCode = App._UserCode, Username = App._UserName });
            if (_res == null )
            {
                await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\n" + "دوباره سعی کنید", "دوباره تلاش کن");
                OnAppearing();
                return;
            }
            lstView_Classes.ItemsSource = _res.ToList();
        }

        private void btnConfirmEmail_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage, rather than pushing a page, discards the current navigation
            // stack, so the user cannot go back to this page with the back button.
            Xamarin.Forms.Application.Current.MainPage = new AppName.GalmeniaViews.MenuPage.ConfirmEmail();
        }

        private void btnConfirmMobile_Clicked(object sender, EventArgs e)
        {
            // This works the same way as the email confirmation: the mobile confirmation page
            // becomes the root page.
            Xamarin.Forms.Application.Current.MainPage = new AppName.GalmeniaViews.MenuPage.ConfirmMobile();
        }
    }
}
