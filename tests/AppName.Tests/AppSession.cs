/*
 * Harness for the UI tests. ApiFixture runs the host's setup once per run, starts the API on a
 * free loopback port and points App._strUrl at it. AppSession gives the tests steps to start the
 * app, type into and tap controls through StubPlatform, and poll for a page, a text or an alert.
 * Each wait lasts up to Wait and fails with the current screen in its message. The API address,
 * the data folder and the alert list are shared across the process, so parallel test runs are
 * turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AppName.Host;
using FormsHost;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppName.Tests
{
    /// <summary>
    /// One API replacement for the whole run, and the host's own setup, as the program starts.
    /// </summary>
    public sealed class ApiFixture : IDisposable
    {
        /// <summary>
        /// Made unique per process id. The stub FileSystem picks this folder up through
        /// APPNAME_DATA_DIR.
        /// </summary>
        public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "appname-tests-" + Environment.ProcessId);
        readonly WebApplication api;

        public ApiFixture()
        {
            // Set before the host's Setup and any app start, so every later AppDataDirectory
            // lookup lands in this folder.
            Environment.SetEnvironmentVariable("APPNAME_DATA_DIR", DataDir);
            AppName.Host.Program.Setup();
            // Port 0 lets the system choose a free port. After StartAsync, Urls holds the bound
            // address, which App._strUrl then uses.
            api = global::Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            api.StartAsync().GetAwaiter().GetResult();
            App._strUrl = api.Urls.First() + "/api/website";
        }

        public void Dispose() => api.StopAsync().GetAwaiter().GetResult();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ApiFixture> { }

    [Collection("app")]
    public abstract class AppSession
    {
        protected static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);
        protected App app;

        /// <summary>
        /// The fixture is taken only so that xUnit creates it before the tests of the collection
        /// run; it is not kept.
        /// </summary>
        protected AppSession(ApiFixture api) { }

        /// <summary>
        /// Starts the app as the phone does, with nothing saved unless told to keep it.
        /// </summary>
        protected App Start(bool keepSaved = false)
        {
            // Without keepSaved the whole data folder is deleted first, including
            // securestorage.json, so the app starts as if newly installed.
            if (!keepSaved && Directory.Exists(ApiFixture.DataDir))
                Directory.Delete(ApiFixture.DataDir, true);
            lock (StubPlatform.Alerts)
                StubPlatform.Alerts.Clear();
            app = StubPlatform.Start(new App());
            // The app counts as started once it has set MainPage.
            Assert.True(StubPlatform.RunUntil(() => app.MainPage != null, Wait));
            return app;
        }

        protected Page Current => StubPlatform.CurrentPage(app);

        /// <summary>
        /// Runs the steps with the API address on a loopback port that nothing listens on.
        /// </summary>
        protected static void WhileTheServerIsUnreachable(Action steps)
        {
            // Binding port 0 gets a free port. Stopping the listener right away leaves that port
            // with nothing listening while the steps run.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var url = App._strUrl;
            App._strUrl = "http://127.0.0.1:" + port + "/api/website";
            try
            {
                steps();
            }
            finally
            {
                // Restored in finally, so a failed step does not leave later tests pointed at the
                // dead port.
                App._strUrl = url;
            }
        }

        protected string Screen => string.Join("\n", StubPlatform.Screen(Current));

        protected T WaitFor<T>(Func<T, bool> ready = null) where T : Page
        {
            // A null ready accepts any page of type T.
            Assert.True(StubPlatform.RunUntil(() => Current is T p && (ready == null || ready(p)), Wait), "screen is:\n" + Screen);
            return (T)Current;
        }

        protected void WaitForText(string text) =>
            Assert.True(StubPlatform.RunUntil(() => Screen.Contains(text), Wait), "no \"" + text + "\" on:\n" + Screen);

        protected void Type(string name, string text) => StubPlatform.Type((InputView)StubPlatform.Find(Current, name), text);

        protected void Tap(string nameOrText, int row = 0)
        {
            var target = StubPlatform.Find(Current, nameOrText, row);
            Assert.True(target != null, "nothing named \"" + nameOrText + "\" on:\n" + Screen);
            Assert.True(StubPlatform.Tap(target));
        }

        protected string LastAlert()
        {
            lock (StubPlatform.Alerts)
                return StubPlatform.Alerts.Select(a => a.Title + ": " + a.Message).LastOrDefault();
        }

        protected void WaitForAlert(string text) =>
            Assert.True(StubPlatform.RunUntil(() => LastAlert()?.Contains(text) == true, Wait), "last alert: " + LastAlert());

        /// <summary>
        /// Logs in, opens the side menu and taps the entry of that name, as a user would.
        /// </summary>
        protected Page OpenFromMenu(string name)
        {
            LogIn("student1");
            ChooseFromMenu(name);
            // The condition never holds, so this runs the UI for a fixed 200 ms to let the chosen
            // page appear before Current is read.
            StubPlatform.RunUntil(() => false, TimeSpan.FromMilliseconds(200));
            return Current;
        }

        /// <summary>
        /// Opens the side menu of the running shell and taps the entry of that name.
        /// </summary>
        protected void ChooseFromMenu(string name)
        {
            var shell = (MasterDetailPage)app.MainPage;
            shell.IsPresented = true;
            // Screen rows count from 1, so the entry's 0-based index is tapped as row + 1. For
            // example, index 1 becomes row 2.
            var row = ((MainMenuViewModel)shell.Master.BindingContext).MainMenuEntries.FindIndex(e => e.Name == name);
            Assert.True(row >= 0, "no menu entry " + name);
            Assert.True(StubPlatform.TapRow(Current, row + 1));
        }

        protected GalmeniaViews.HomePage LogIn(string user, string password = "123456")
        {
            Start();
            WaitFor<LoginPage>();
            Type("txtUserName", user);
            Type("txtPassword", password);
            Tap("btnLogin");
            // Login counts as done once the home page shows its first row.
            return WaitFor<GalmeniaViews.HomePage>(p => Screen.Contains("[row 1]"));
        }
    }
}
