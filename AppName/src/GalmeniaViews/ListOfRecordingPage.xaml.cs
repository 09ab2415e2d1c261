/*
 * Shows the recordings of one student class and opens a chosen recording. Each time the page
 * appears it keeps the screen awake and checks for internet. It then posts the user and class
 * identifiers as JSON to the server's ListOfRecordings endpoint, binds the returned list, and
 * switches between the list and an empty-state label. Tapping a row's button pushes a recording
 * page for that row's item. Failures are sent through SendError instead of being shown. Leaving
 * the page lets the screen sleep again.
 */
using AppName.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListOfRecordingPage : ContentPage
    {
        /// <summary>
        /// Set once by the constructor; its ClassID, AdobeClassCode, ClassTitle and ClassTeacher
        /// are read again on every appearance.
        /// </summary>
        private StudentClasses _StudentClasses;
        public ListOfRecordingPage(StudentClasses StudentClasses)
        {
            InitializeComponent();
            _StudentClasses = StudentClasses;
        }

        private async void btnViewMovieClass_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The button's CommandParameter must be the row's ListOfRecordings item; any other
                // sender or parameter type throws, and the catch below only reports it.
                ListOfRecordings itmClass = (ListOfRecordings)(sender as Button).CommandParameter;

                // The loading dialog is disposed only when the using block ends, after PushAsync
                // has completed.
                using (Acr.UserDialogs.UserDialogs.Instance.Loading("درحال دریافت اطلاعات"))
                {
                    await Task.Delay(300);
                    await Navigation.PushAsync(new LoginInAdobeMeetingRecording(itmClass));
                }
            }
            catch (Exception exp)
            {
                await Services.Implementations.ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = string.Concat(exp.Message, " - Inner:", exp.InnerException),
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
            }

        }

        protected override async void OnAppearing()
        {
            // Stays on for as long as the page is visible; OnDisappearing turns it off.
            DeviceDisplay.KeepScreenOn = true;
            try
            {
                // Without internet the user must dismiss the alert, and then OnAppearing calls
                // itself again. This repeats until a connection exists, so base.OnAppearing and
                // the load run only once the check passes.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
                    OnAppearing();
                    return;
                }

                base.OnAppearing();

                // Int32.Parse throws on a null or non-numeric AdobeClassCode; the catch then
                // reports the error and the list keeps its previous contents.
                var recordings = await Get_ListOfRecordings(new UserGetListOfRecordings()
                {
                    UserCode = App._UserCode,
                    Username = App._UserName,
                    ClassID = _StudentClasses.ClassID,
                    ClassFolder = Int32.Parse(_StudentClasses.AdobeClassCode)

                });

                if (recordings == null)
                {
                    await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
                    OnAppearing();
                    return;
                }

                lstView_Classes.ItemsSource = recordings.ToList();

                // Shared app-wide state, written only after a non-null list has been bound.
                App._ClassID = _StudentClasses.ClassID;

                // With zero recordings the empty-state label replaces the list; a later load with
                // recordings shows the list again.
                if (recordings.Count == 0)
                {
                    lblNotRecord.IsVisible = true;
                    lstView_Classes.IsVisible = false;
                }
                else
                {
                    lblNotRecord.IsVisible = false;
                    lstView_Classes.IsVisible = true;
                }
                lblTitle.Text = string.Concat(_StudentClasses.ClassTitle, " - ", _StudentClasses.ClassTeacher);
            }
            catch (Exception exp)
            {
                await Services.Implementations.ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = string.Concat(exp.Message, " - Inner:", exp.InnerException),
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Undoes the KeepScreenOn set in OnAppearing.
            DeviceDisplay.KeepScreenOn = false;
        }

        /// <summary>
        /// A new HttpClient is created for each call, and the body is the JSON form of entity. A
        /// non-success status throws inside EnsureSuccessStatusCode, so it ends in the catch and
        /// yields null.
        /// </summary>
        public async Task<List<ListOfRecordings>> Get_ListOfRecordings(UserGetListOfRecordings entity)
        {
            HttpClient client = null;
            HttpContent content = null;
            try
            {
                client = new HttpClient();
                content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(App._strUrl + "/ListOfRecordings", content);
                // EnsureSuccessStatusCode throws on any non-success status, so this branch is
                // reached only for a success status other than 200 OK. It then repeats the
                // request and returns that result.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    return await Get_ListOfRecordings(entity);
                }
                // A JSON empty array gives an empty list, which OnAppearing shows as the
                // empty-state label.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<ListOfRecordings>>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception exp)
            {
                // Covers network errors, non-success statuses and JSON that cannot be read as a
                // list of recordings.
                await Services.Implementations.ApplicationMethod.SendError(new ApplicationError
                {
                    Code = "0",
                    Descr = string.Concat(exp.Message, " - Inner:", exp.InnerException),
                    Title = "ErrorClassApp",
                    UserName = App._UserName
                });
                // Null after the report makes OnAppearing alert and retry, as with no network.
                return null;
            }
        }
    }
}
