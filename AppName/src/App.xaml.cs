/*
 * Sets up the app, restores any saved login and sends the user to the login page or the main page.
 * The constructor loads resources, ends any process whose name contains "Adobe Connect" and runs
 * the bootstrap setup. OnStart reads the stored credentials from SecureStorage and copies them
 * into fields reached through App. Get_LoginFast posts a user to the server as JSON and reads back
 * the reply. Errors are reported through ApplicationMethod.SendError and then rethrown.
 */
using AppName.GalmeniaViews;
using AppName.Models;
using AppName.Services.Implementations;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class App : Application
    {
        /// <summary>
        /// The name test is a substring match, so any process name that includes "Adobe Connect" is
        /// killed; the constructor, OnStart, OnSleep and OnResume all call this.
        /// </summary>
        private void KillConnect()
        {
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.Contains("Adobe Connect")) { proc.Kill(); }
            }
        }

        public App()
        {
            InitializeComponent();
            InitUserDialogs();
            Resources["DefaultStringResources"] = new Resx.AppResources();
            SamplesCatalog.Initialize();

            #region Custom
            KillConnect();            
            Bootstrap.Instance.Setup();
            #endregion

        }

        protected override async void OnStart()
        {
            KillConnect();
            // SecureStorage.GetAsync returns null for a key that was never stored, and the checks
            // below treat null as "not logged in".
            var txtUserName = await SecureStorage.GetAsync("txtUserName");
            var txtPassword = await SecureStorage.GetAsync("txtPassword");
            var UserCode = await SecureStorage.GetAsync("UserCode");
            var _Email = await SecureStorage.GetAsync("_Email");
            var _EmailApprove = await SecureStorage.GetAsync("_EmailApprove");
            var _MobileApprove = await SecureStorage.GetAsync("_MobileApprove");
            var txtFamily = await SecureStorage.GetAsync("txtFamily");
            var txtMobile = await SecureStorage.GetAsync("txtMobile");

            var strPath = await SecureStorage.GetAsync("strPath");
            // The app data directory is saved only when no path is stored yet, so an existing
            // value is kept.
            if (strPath == null)
            { await SecureStorage.SetAsync("strPath", FileSystem.AppDataDirectory); }

            // A missing UserCode goes straight to login; the main page also needs the user name,
            // password, mobile and family, while the email and approval flags may be missing.
            if (UserCode == null) { Application.Current.MainPage = new LoginPage(); return; }
            else if (UserCode != null && txtUserName != null && txtPassword != null && txtMobile != null && txtFamily != null)
            {
                _UserCode = UserCode;
                _UserName = txtUserName;
                _Family = txtFamily;
                _Mobile = txtMobile;
                App._Email = _Email;

                bool EmailApprove = false;
                bool MobileApprove = false;
                // TryParse leaves false for null or any text other than true/false in any case, so
                // "yes" gives false.
                bool.TryParse(_EmailApprove, out EmailApprove);
                bool.TryParse(_MobileApprove, out MobileApprove);
                App._EmailApprove = EmailApprove;
                App._MobileApprove = MobileApprove;
                Application.Current.MainPage = new MainPage();
            }
            else { Application.Current.MainPage = new LoginPage(); }
        }
        public async Task<LoginFastValidateUserCode> Get_LoginFast(User entity)
        {
            try
            {
                // Each call creates its own HttpClient.
                HttpClient httpClient = new HttpClient();
                StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(_strUrl + "/LoginFastValidateUserCode", content);
                // EnsureSuccessStatusCode throws on a non-success status, so this branch runs only
                // for a success code other than 200 OK; it retries and returns the retry's result.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                { return await Get_LoginFast(entity); }
                return Newtonsoft.Json.JsonConvert.DeserializeObject<LoginFastValidateUserCode>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                // Inner is appended through string concatenation, so a null inner exception adds
                // nothing after "Inner:"; the throw then passes the original exception on to the
                // caller.
                await ApplicationMethod.SendError(new ApplicationError { Code = "0", Descr = ex.Message + " - Inner:" + ex.InnerException, Title = "ErrorClassApp", UserName = _UserName });

                throw;
            }
        }

        protected override void OnSleep() { KillConnect(); }

        protected override void OnResume() { KillConnect(); }
    }
}
