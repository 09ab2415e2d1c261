/*
 * Plays a recorded class session in a web view and lays identifying watermark text (mobile, user
 * name, family name) over it. The constructor starts three timers: a one-shot timer that adds the
 * labels to the absolute layout `stkM` after a minute, and two repeating timers that switch the
 * label colours until the page is left. Each time the page appears, `OnAppearing` checks
 * connectivity and posts the user and recording path through `Get_GetMovive`. When the reply's
 * `intValue` is 1, it inserts a web view showing the returned address beneath the labels. The
 * refresh button reruns `OnAppearing`, and `OnDisappearing` stops the timers, tears down the web
 * view and adds a placeholder in its place.
 */
using AppName.Models;
using AppName.Services.Implementations;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Net.Http;
using System.Text;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginInAdobeMeetingRecording : ContentPage
    {
        /// <summary>
        /// The watermark labels are created once per page instance and reused by every
        /// `OnAppearing` call, which restyles the same objects rather than adding new ones;
        /// `lblError` stays hidden and never gets layout bounds.
        /// </summary>
        Label  lblError = new Label();
        Label lblMobile = new Label();
        Label lblFamilyStudent = new Label();
        Label lblFamilyTeacher = new Label();
        /// <summary>
        /// Supplies `crPath` for the server request and `crName` for the page title.
        /// </summary>
        ListOfRecordings _itm; 
        /// <summary>
        /// Null until a reply with `intValue` 1 arrives, and set back to null by `OnDisappearing`.
        /// </summary>
        CustomeWebView webView;
        // Set when the page is left, which ends the repeating watermark timers.
        bool _left;
        public LoginInAdobeMeetingRecording(ListOfRecordings itm)
        {
            InitializeComponent();
            _itm = itm;
            // Returns false, so this fires only once, 60 seconds after construction.
            Device.StartTimer(new TimeSpan(0, 0, 60), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The labels are added only while `stkM` holds fewer than three children at
                    // the one-minute mark.
                    if (stkM.Children.Count < 3)
                    {
                        stkM.Children.Add(lblError);
                        stkM.Children.Add(lblMobile);
                        stkM.Children.Add(lblFamilyTeacher);
                        stkM.Children.Add(lblFamilyStudent);
                        // With the `PositionProportional` flags set in `OnAppearing`, x .5 centres
                        // the 400 by 65 box, and y 0.3 puts it 30 percent of the free height from
                        // the top; 0.4 and 0.6 place the other two lower.
                        AbsoluteLayout.SetLayoutBounds(lblMobile, new Rectangle(.5, 0.3, 400, 65));
                        AbsoluteLayout.SetLayoutBounds(lblFamilyTeacher, new Rectangle(.5, 0.4, 400, 65));
                        AbsoluteLayout.SetLayoutBounds(lblFamilyStudent, new Rectangle(.5, 0.6, 400, 65));
                    }

                });
                return false;//True=loop False=Not
            });


            // The 33-second blue timer and the 5-second white timer repeat until the page is left.
            // Blue therefore lasts only until the next white tick: blue at 33 s turns white at 35 s,
            // and blue at 66 s turns white at 70 s.
            Device.StartTimer(new TimeSpan(0, 0, 33), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    lblMobile.Opacity = .2;
                    lblMobile.TextColor = Color.FromHex("#00F");
                    lblFamilyTeacher.Opacity = .2;
                    lblFamilyTeacher.TextColor = Color.FromHex("#00F");
                    lblFamilyStudent.Opacity = .2;
                    lblFamilyStudent.TextColor = Color.FromHex("#00F");
                });
                return !_left;//True=loop False=Not
            });
            Device.StartTimer(new TimeSpan(0, 0, 5), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    lblMobile.Opacity = .2;
                    lblMobile.TextColor = Color.FromHex("#fff");
                    lblFamilyTeacher.Opacity = .2;
                    lblFamilyTeacher.TextColor = Color.FromHex("#fff");
                    lblFamilyStudent.Opacity = .2;
                    lblFamilyStudent.TextColor = Color.FromHex("#fff");
                });
                return !_left;//True=loop False=Not
            });

        }

        /// <summary>
        /// Posts the entity as UTF-8 JSON to the `LoginInAdobeMeetingRecording` endpoint under
        /// `App._strUrl` and deserializes the reply body into the model of the same name.
        /// </summary>
        public async System.Threading.Tasks.Task<AppName.Models.LoginInAdobeMeetingRecording> Get_GetMovive(UserGetClassRecorded entity)
        {
            try
            {
                var client = new HttpClient();
                var content = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync($"{App._strUrl}/LoginInAdobeMeetingRecording",content);
                // EnsureSuccessStatusCode throws on a non-success status, and that exception goes
                // to the catch below, which reports it and returns null to the caller.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    // A success status other than 200, for example 204, reaches this branch; after
                    // the alert is dismissed the method calls itself with the same entity, with no
                    // limit on the number of tries.
                    await this.DisplayAlert("عدم دسترسی به سرور", "عدم دسترسی به سرور\nدوباره سعی کنید", "دوباره تلاش کن");
                    return await Get_GetMovive(entity);
                }
                else
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<AppName.Models.LoginInAdobeMeetingRecording>(responseString);
                }
            }
            catch (Exception ex)
            {

                // The error is sent, and the null result makes OnAppearing alert and retry.
                await ApplicationMethod.SendError(new ApplicationError { Code = "0", Descr = ex.Message + " - Inner:" + ex.InnerException, Title = "ErrorClassApp", UserName = App._UserName });
                return null;

            }
        }
        /// <summary>
        /// Being async void, this runs alongside the rest of `OnAppearing`, which does not wait for
        /// the camera check or request to finish.
        /// </summary>
        public async void RunTimePermission()
        {
            var statusCamera = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
            if (statusCamera != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                await Utils.CheckPermissions(Permission.Camera);
            }

        }
        /// <summary>
        /// Keeps the screen on while the recording is shown, then fetches the recording address and
        /// builds the web view and watermark styling.
        /// </summary>
        protected override async void OnAppearing()
        {
            DeviceDisplay.KeepScreenOn = true;
            try
            {
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {

                    await this.DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
                    // After the alert is dismissed, the whole method starts over;
                    // `base.OnAppearing` is not reached on this path, and the cycle repeats until
                    // internet access is reported.
                    OnAppearing();
                    return;
                }
                base.OnAppearing();
                UserGetClassRecorded entity = new UserGetClassRecorded
                {
                    UserCode = App._UserCode,
                    Username = App._UserName,
                    ClassID = App._ClassID,
                    crPath = this._itm.crPath
                };
                var data = await Get_GetMovive(entity);
                if (data == null)
                {
                    await this.DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
                    OnAppearing();
                    return;
                }
                // Only an `intValue` of 1 builds the web view; any other value leaves the page
                // without one, though the label texts and title below are still set.
                if (data.intValue == 1)
                {
                    // A refresh replaces the earlier web view instead of adding a second one.
                    if (webView != null) stkM.Children.Remove(webView);
                    webView = new CustomeWebView();
                    webView.Source = data.stringValue;
                    RunTimePermission();
                   
                    AbsoluteLayout.SetLayoutFlags(webView, AbsoluteLayoutFlags.All);
                    // With `AbsoluteLayoutFlags.All`, width and height 1 mean the full layout
                    // size, and an x of 1 gives (parentWidth − width) × 1 = 0, so the view fills
                    // the layout.
                    AbsoluteLayout.SetLayoutBounds(webView, new Rectangle(1, 1, 1, 1));
                    // The web view goes in as child 0, so the watermark labels draw above it.
                    stkM.Children.Insert(0, webView);
                  
                    lblError.HorizontalTextAlignment = TextAlignment.End;
                    lblError.Opacity = .4;
                    lblError.IsVisible = false;
                    lblError.FontSize = 38;
                    lblError.LineBreakMode = LineBreakMode.WordWrap;

                    lblMobile.HorizontalTextAlignment = TextAlignment.Center;
                    lblMobile.Opacity = .2;
                    lblMobile.TextColor = Color.FromHex("#fff");
                    lblMobile.FontSize = 52;
                    lblMobile.LineBreakMode = LineBreakMode.WordWrap;
                    lblFamilyTeacher.HorizontalTextAlignment = TextAlignment.Center;
                    lblFamilyTeacher.Opacity = .2;
                    lblFamilyTeacher.TextColor = Color.FromHex("#fff");
                    lblFamilyTeacher.FontSize = 52;
                    lblFamilyTeacher.LineBreakMode = LineBreakMode.WordWrap;

                    lblFamilyStudent.HorizontalTextAlignment = TextAlignment.Center;
                    lblFamilyStudent.Opacity = .2;
                    lblFamilyStudent.TextColor = Color.FromHex("#fff");
                    lblFamilyStudent.FontSize = 42;
                    lblFamilyStudent.LineBreakMode = LineBreakMode.WordWrap;

                    // These flags make x and y proportional while width and height stay absolute,
                    // which is how the constructor's 400 by 65 bounds become centred boxes.
                    AbsoluteLayout.SetLayoutFlags(lblError, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutFlags(lblMobile, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutFlags(lblFamilyTeacher, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutFlags(lblFamilyStudent, AbsoluteLayoutFlags.PositionProportional);
                    lblFamilyStudent.Text = App._Family;
                    lblFamilyTeacher.Text = App._UserName;
                    lblMobile.Text = App._Mobile;

                }

                // Set outside the branch so the texts follow the current `App` values on every
                // appearance, whatever the reply held.
                lblFamilyStudent.Text = App._Family;
                lblFamilyTeacher.Text = App._UserName;
                lblMobile.Text = App._Mobile;
                lblTitle.Text = $"لیست جلسات ضبط شده {_itm.crName} -  مدرس: {App._TeacherName}";
            }
            catch (Exception ex)
            {
                // Exceptions here are only reported; unlike the null-reply case, there is no
                // retry.
                await ApplicationMethod.SendError(new ApplicationError { Code = "0", Descr = $"{ex.Message} - Inner:{ex.InnerException}", Title = "ErrorClassApp", UserName = App._UserName });
            }

        }
        /// <summary>
        /// Reloads by rerunning `OnAppearing`, which removes the old web view before inserting a
        /// new one.
        /// </summary>
        private async void btnRefresh_Clicked(object sender, EventArgs e)
        {
            using (Acr.UserDialogs.UserDialogs.Instance.Loading("درحال دریافت اطلاعات", maskType: MaskType.Black))
            {
                await System.Threading.Tasks.Task.Delay(300);
                // Because `OnAppearing` is async void, this call returns at its first await, so
                // the loading mask closes about 300 ms after the tap, while the request may still
                // be running.
                OnAppearing();

            }
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // `_left` is not reset anywhere, and the colour timers start only in the constructor,
            // so once the page is left they stop at their next tick and stay stopped if the page
            // appears again.
            _left = true;
            DeviceDisplay.KeepScreenOn = false;
            try
            {
                // When `webView` is null, because the page was left before a reply with `intValue`
                // 1, this line throws, and the empty catch skips the rest, including the
                // placeholder.
                webView.Source = "";
                webView.Source = "https://google.com/";
                webView.IsVisible = false;
                webView.Reload();
                webView.IsEnabled = false;
                webView.RemoveBinding(WebView.SourceProperty);
                stkM.Children.Remove(webView);
                webView = null;
                // A plain web view is added in place of the removed one, so `stkM` gains a child
                // on each teardown that reaches this point.
                var placeholder = new WebView();
                placeholder.Source = "https://google.com/";
                stkM.Children.Add(placeholder);
                GC.Collect();
            }
            catch { }
        }
    }
}
