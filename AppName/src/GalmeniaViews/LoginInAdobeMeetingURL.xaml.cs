/*
 * Shows an online class in a web view. On each appearance it checks for internet, posts the user
 * and class identifiers to the server, and on a success code loads the returned address into a
 * full-page web view. Three labels carrying the family name, username and mobile number lie over
 * it as a faint watermark; the constructor's timers add them after a minute and switch their
 * colour between white and blue until the page is left. Failures are reported through
 * ApplicationMethod.SendError and answered with an alert and another call to OnAppearing. Leaving
 * the page stops the repeating timers, lets the screen sleep and tears down the web view.
 */
using AppName.Models;
using AppName.Services.Implementations;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginInAdobeMeetingURL : ContentPage
    {
        Models.StudentClasses _itm;
        Label lblError = new Label();
        /// <summary>
        /// Watermark labels, created with the page so the constructor's timers can recolour them
        /// before OnAppearing styles them; the same instances are reused on every refresh.
        /// </summary>
        Label lblMobile = new Label();
        Label lblFamilyStudent = new Label();
        Label lblFamilyTeacher = new Label();
        /// <summary>
        /// Current meeting view; null until a load succeeds and set back to null in OnDisappearing.
        /// </summary>
        CustomeWebView webView;
        // Set when the page is left, which ends the repeating watermark timers.
        bool _left;

        /// <summary>
        /// Builds the page for one class entry; the timers started here run until the page is
        /// left, independent of OnAppearing, so they start before any class link is fetched.
        /// </summary>
        public LoginInAdobeMeetingURL(Models.StudentClasses itm)
        {
            InitializeComponent();
            _itm = itm;

            // Fires once, 60 seconds after construction, because the callback returns false. The
            // labels are added only while the layout holds fewer than three children.
            Device.StartTimer(new TimeSpan(0, 0, 60), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    if (stkMeeting.Children.Count < 3)
                    {
                        stkMeeting.Children.Add(lblMobile);
                        stkMeeting.Children.Add(lblFamilyTeacher);
                        stkMeeting.Children.Add(lblFamilyStudent);
                        // The flags set in OnAppearing make X and Y proportional while the 400 by
                        // 100 size stays absolute; for example, 0.5, 0.3 centres the label
                        // horizontally and places it 30% down the height left over after the
                        // label's own 100.
                        AbsoluteLayout.SetLayoutBounds(lblMobile, new Rectangle(0.5, 0.3, 400, 100));
                        AbsoluteLayout.SetLayoutBounds(lblFamilyTeacher, new Rectangle(0.5, 0.4, 400, 100));
                        AbsoluteLayout.SetLayoutBounds(lblFamilyStudent, new Rectangle(0.5, 0.6, 400, 100));
                    }
                });
                return false;
            });


            // Repeats every 33 seconds until the page is left and turns the watermark blue; the
            // 5-second timer below turns it white again, so the colour alternates at uneven moments
            // rather than on a fixed cycle.
            Device.StartTimer(new TimeSpan(0, 0, 33), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {


                    lblMobile.Opacity = 0.2;
                    lblMobile.TextColor = Color.FromHex("#00F");


                    lblFamilyTeacher.Opacity = 0.2;
                    lblFamilyTeacher.TextColor = Color.FromHex("#00F");


                    lblFamilyStudent.Opacity = 0.2;
                    lblFamilyStudent.TextColor = Color.FromHex("#00F");

                });


                return !_left;
            });

            // Repeats every 5 seconds until the page is left and resets the watermark to white at
            // the same 0.2 opacity used in OnAppearing.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {


                    lblMobile.Opacity = 0.2;
                    lblMobile.TextColor = Color.FromHex("#fff");


                    lblFamilyTeacher.Opacity = 0.2;
                    lblFamilyTeacher.TextColor = Color.FromHex("#fff");


                    lblFamilyStudent.Opacity = 0.2;
                    lblFamilyStudent.TextColor = Color.FromHex("#fff");

                });


                return !_left;

            });

        }


        /// <summary>
        /// Posts the request as JSON and deserializes the reply. Any failure is reported to the
        /// server and gives null, which OnAppearing answers with its alert and a retry.
        /// </summary>
        public async Task<Models.LoginInAdobeMeetingURL> Get_GetOnlineClass(GetLoginInAdobeMeetingURL entity)
        {
            try
            {
                // A new client is created for each call, including each retry.
                var client = new HttpClient();
                var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                // The endpoint is appended to the base address held in App._strUrl.
                var response = await client.PostAsync(App._strUrl + "/LoginInAdobeMeetingURL", content);
                // Non-success status codes throw here and go through the catch below; the
                // status check only runs for success codes.
                response.EnsureSuccessStatusCode();
                // Reached only for success codes other than 200, for example 204; those show the
                // alert and retry.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await DisplayAlert("عدم دسترسی به سرور", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    // The retried result is returned.
                    return await Get_GetOnlineClass(entity);
                }
                else
                {
                    var jsonMsg = await response.Content.ReadAsStringAsync();
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<Models.LoginInAdobeMeetingURL>(jsonMsg);
                }



            }

            catch (Exception ex)
            {

                // The error report is awaited before null is returned, so the caller's alert
                // follows the report.
                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = ex.Message + " - Inner:" + ex.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });

                return null;
            }

        }

        /// <summary>
        /// Runs as async void, so callers continue without waiting for the permission check or
        /// prompt.
        /// </summary>
        public async void RunTimePermission()
        {


            var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {


                // Called only when camera permission is not yet granted.
                await Utils.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Camera);

            }
        }

        protected override async void OnAppearing()
        {


            // Keeps the display awake during the class; OnDisappearing turns this off.
            DeviceDisplay.KeepScreenOn = true;


            try
            {

                    if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    {


                        await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
                        // The retry is not awaited; it starts a fresh pass after the alert is
                        // dismissed, so the page keeps asking until internet access returns.
                        OnAppearing();
                        return;


                    }
                    else
                    {


                        //Connection to internet is available
                        base.OnAppearing();
                        // Shown for the duration of the load and hidden at the end of the success
                        // path; the server-error branch returns with them still visible.
                        AC_Main.IsVisible = true;
                        lbl_Main.IsVisible = true;


                        // The request is filled from app-wide values set elsewhere, not from the
                        // class entry passed to the constructor.
                        GetLoginInAdobeMeetingURL ent = new GetLoginInAdobeMeetingURL
                        {
                            UserCode = App._UserCode,
                            Username = App._UserName,
                            ClassID = App._ClassID
                        };
                        var result = await Get_GetOnlineClass(ent);
                        if (result == null)
                        {

                            await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
                            // A null result means the request failed; this retries the whole load.
                            OnAppearing();
                            return;
                        }
                        // An intValue of 1 means stringValue holds the meeting address; any other
                        // value means stringValue is a message for the user.
                        if (result.intValue == 1)
                        {


                            // A refresh replaces the earlier web view instead of adding a second one.
                            if (webView != null) this.stkMeeting.Children.Remove(webView);
                            webView = new CustomeWebView();
                            webView.Source = result.stringValue;
                            // Requests camera permission in the background while the web view
                            // starts loading.
                            RunTimePermission();
                            AbsoluteLayout.SetLayoutFlags(webView, (AbsoluteLayoutFlags.All));
                            // With AbsoluteLayoutFlags.All every bound is proportional, so width
                            // and height of 1 fill the layout and position 1, 1 leaves no offset.
                            AbsoluteLayout.SetLayoutBounds(webView, new Rectangle(1, 1, 1.0, 1));
                            // Inserted at index 0 so it is drawn beneath the later children and
                            // the watermark labels show on top.
                            this.stkMeeting.Children.Insert(0, webView);


                            lblError.HorizontalTextAlignment = TextAlignment.End;
                            lblError.Opacity = 0.4;
                            lblError.IsVisible = false;
                            lblError.FontSize = 38;
                            lblError.LineBreakMode = LineBreakMode.WordWrap;



                            // White at 0.2 opacity, the same state the 5-second timer restores.
                            lblMobile.HorizontalTextAlignment = TextAlignment.End;
                            lblMobile.Opacity = 0.2;
                            lblMobile.TextColor = Color.FromHex("#fff");
                            lblMobile.FontSize = 42;
                            lblMobile.LineBreakMode = LineBreakMode.WordWrap;



                            lblFamilyTeacher.HorizontalTextAlignment = TextAlignment.End;
                            lblFamilyTeacher.Opacity = 0.2;
                            lblFamilyTeacher.TextColor = Color.FromHex("#fff");
                            lblFamilyTeacher.FontSize = 42;
                            lblFamilyTeacher.LineBreakMode = LineBreakMode.WordWrap;



                            lblFamilyStudent.HorizontalOptions = LayoutOptions.End;

                            lblFamilyStudent.HorizontalTextAlignment = TextAlignment.End;
                            lblFamilyStudent.Opacity = 0.2;
                            lblFamilyStudent.TextColor = Color.FromHex("#fff");
                            lblFamilyStudent.FontSize = 42;
                            lblFamilyStudent.LineBreakMode = LineBreakMode.WordWrap;


                            // Only position is proportional for these labels; their 400 by 100
                            // size stays absolute.
                            AbsoluteLayout.SetLayoutFlags(lblError, (AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional));
                            AbsoluteLayout.SetLayoutFlags(lblMobile, (AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional));
                            AbsoluteLayout.SetLayoutFlags(lblFamilyTeacher, (AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional));
                            AbsoluteLayout.SetLayoutFlags(lblFamilyStudent, (AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional));






                            // Text is refreshed from the current app values on every successful
                            // load.
                            lblFamilyStudent.Text = App._Family;
                            lblFamilyTeacher.Text = App._UserName;
                            lblMobile.Text = App._Mobile;

                        }
                        else
                        {
                            // Shows the server's message and stops.
                            await DisplayAlert("خطا", result.stringValue, "بله");
                            return;
                        }




                        AC_Main.IsVisible = false;
                        lbl_Main.IsVisible = false;


                    }




            }
            catch (Exception ex)
            {
                // Errors here are only reported; the page stays as it is with no alert or retry.
                await ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = ex.Message + " - Inner:" + ex.InnerException,
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
            }


        }

        private async void btnRefresh_Clicked(object sender, EventArgs e)
        {


            // The loading dialog closes after 300 ms, because OnAppearing is async void and is not
            // awaited, so it does not cover the whole reload.
            using (Acr.UserDialogs.UserDialogs.Instance.Loading("درحال دریافت اطلاعات", null, null, true, Acr.UserDialogs.MaskType.Black))
            {
                await Task.Delay(300);
                OnAppearing();
            }

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The 33- and 5-second timers see this on their next tick and stop repeating.
            _left = true;
            DeviceDisplay.KeepScreenOn = false;

            try
            {

                // If no load succeeded, webView is null and this line throws; the empty catch then
                // skips every remaining step, including the placeholder.
                webView.Source = "";
                webView.Source = "https://google.com/";
                webView.IsVisible = false;
                webView.Reload();
                webView.IsEnabled = false;
                webView.RemoveBinding(WebView.SourceProperty);
                this.stkMeeting.Children.Remove(webView);
                webView = null;



                // A new web view takes the removed one's place in the layout, pointed at a fixed
                // address.
                var placeholder = new WebView();
                placeholder.Source = "https://google.com/";
                stkMeeting.Children.Add(placeholder);
                // Forces a collection so the removed web view can be released right away.
                GC.Collect();


            }
            catch (Exception)
            {
            }


        }






    }






}
