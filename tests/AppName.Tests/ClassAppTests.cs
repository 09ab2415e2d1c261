/*
 * Runs the student's class flows against the test API server. These cover recordings, the live
 * room and downloadable files, and what happens when the server is unreachable, answers with a
 * different reason phrase, sends a missing file or stalls. Each test logs in as student1 and then
 * either taps home-page buttons or uses Push to put a page on the master-detail page's Detail
 * stack, as it does for QuietClass. Web views appear on Screen as "[web] url" lines.
 * StubPlatform.AdvanceTime moves the clock so watermark timers can be checked. Tests that swap
 * App._strUrl or the current culture set them back in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AppName.GalmeniaViews;
using AppName.GalmeniaViews.MenuPage;
using StudentClasses = AppName.Models.StudentClasses;
using FormsHost;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Plugin.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class ClassAppTests : AppSession
    {
        public ClassAppTests(ApiFixture api) : base(api) { }

        // The second seeded class has no recordings, no files and no live room; its buttons are hidden,
        // so its pages are opened the way the home page opens them.
        static readonly StudentClasses QuietClass = new StudentClasses { ClassID = 2, AdobeClassCode = "40822", ClassTitle = "فیزیک ۱ - گروه ب", ClassTeacher = "دکتر حسینی" };

        /// <summary>
        /// The cast needs a MasterDetailPage as MainPage, so Push is only used after LogIn. The
        /// returned task is not awaited, so callers wait for the page's text afterwards.
        /// </summary>
        void Push(Page page) => ((MasterDetailPage)app.MainPage).Detail.Navigation.PushAsync(page);

        [Fact]
        public void RecordingsOfAClassAreListedAndAnEmptyClassSaysSo()
        {
            LogIn("student1");
            Tap("جلسات ضبط شده");
            // The condition waits until a second row shows, so at least two recordings have loaded
            // before their text is checked.
            WaitFor<ListOfRecordingPage>(p => Screen.Contains("[row 2]"));
            Assert.Contains("جلسه اول - حد و پیوستگی", Screen);
            Assert.Contains("زمان شروع: 10:00", Screen);

            StubPlatform.Back(app);
            // Back returns to the home page first, so the quiet class's page is pushed from where
            // the home page itself would push it.
            Push(new ListOfRecordingPage(QuietClass));
            WaitForText("جلسه ای یافت نشد...");
        }

        [Fact]
        public void WatchingARecordingOpensTheServersUrlWithTheWatermark()
        {
            LogIn("student1");
            Tap("جلسات ضبط شده");
            WaitFor<ListOfRecordingPage>(p => Screen.Contains("[row 1]"));
            Tap("مشاهده جلسه ضبط شده");
            var page = WaitFor<LoginInAdobeMeetingRecording>(p => Screen.Contains("[web]"));
            // The player address must be on the local test server with any port, name recording 1
            // with its path segment, and carry a session value of word characters.
            Assert.Matches(@"\[web\] http://127\.0\.0\.1:\d+/play/1/p3k9x1a\?session=\w+", Screen);
            // Opening the player is expected to leave camera permission granted.
            Assert.Equal(Plugin.Permissions.Abstractions.PermissionStatus.Granted, CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera).Result);

            // Moving the clock 61 seconds ahead is expected to bring the watermark on screen with
            // the student's surname, user name and mobile.
            StubPlatform.AdvanceTime(TimeSpan.FromSeconds(61));
            Assert.Contains("رضایی", Screen);
            Assert.Contains("student1", Screen);
            Assert.Contains("09121111111", Screen);

            var first = Screen.Split('\n').Single(l => l.StartsWith("[web]"));
            Tap("بروزرسانی");
            // The old web line is kept so the refresh can be shown to replace it. Within Wait,
            // exactly one web line must be on screen again and it must differ from the old one.
            // Screen is passed as the failure message.
            Assert.True(StubPlatform.RunUntil(() => Screen.Split('\n').Count(l => l.StartsWith("[web]")) == 1 && !Screen.Contains(first), Wait), Screen);

            StubPlatform.Back(app);
            WaitFor<ListOfRecordingPage>();
            // After leaving the page, its stkM layout must no longer hold any CustomeWebView.
            Assert.Empty(page.FindByName<AbsoluteLayout>("stkM").Children.OfType<CustomeWebView>());
        }

        [Fact]
        public void JoiningOpensTheLiveRoomOrShowsWhyNot()
        {
            LogIn("student1");
            Tap("ورود به جلسه آنلاین");
            var page = WaitFor<LoginInAdobeMeetingURL>(p => Screen.Contains("[web]"));
            Assert.Matches(@"\[web\] http://127\.0\.0\.1:\d+/live/1\?session=\w+", Screen);

            var first = Screen.Split('\n').Single(l => l.StartsWith("[web]"));
            Tap("بروزرسانی");
            Assert.True(StubPlatform.RunUntil(() => Screen.Split('\n').Count(l => l.StartsWith("[web]")) == 1 && !Screen.Contains(first), Wait), Screen);
            StubPlatform.AdvanceTime(TimeSpan.FromSeconds(61));
            // The watermark label is found by its text, the mobile number, and Single throws if
            // there is none or more than one.
            var watermark = page.FindByName<AbsoluteLayout>("stkMeeting").Children.OfType<Label>().Single(l => l.Text == "09121111111");

            StubPlatform.Back(app);
            WaitFor<HomePage>();
            // Once the page is left, its watermark timers end at their next tick.
            StubPlatform.AdvanceTime(TimeSpan.FromSeconds(35));
            // Red is set after the timers' next tick. It must still be red 70 seconds later, which
            // shows no later tick rewrote the colour.
            watermark.TextColor = Color.Red;
            StubPlatform.AdvanceTime(TimeSpan.FromSeconds(70));
            Assert.Equal(Color.Red, watermark.TextColor);
            App._ClassID = QuietClass.ClassID;
            Push(new LoginInAdobeMeetingURL(QuietClass));
            // For a class without a live room, an error alert comes up and no web view is opened.
            WaitForAlert("خطا: ");
            Assert.DoesNotContain("[web]", Screen);
        }

        [Fact]
        public void RefreshingTheClassesWhileTheServerCannotBeReachedGetsTheRetryAlert()
        {
            var classes = LogIn("student1").FindByName<ListView>("lstView_Classes");
            // The current ItemsSource is kept so the wait below can tell when the list has been
            // given new items.
            var shown = classes.ItemsSource;
            WhileTheServerIsUnreachable(() =>
            {
                Tap("بروزرسانی");
                WaitForAlert("عدم دسترسی به اینترنت");
            });
            // Once the outage ends, the classes must be reloaded with a new ItemsSource without
            // another tap.
            Assert.True(StubPlatform.RunUntil(() => classes.ItemsSource != shown, Wait));
        }

        [Fact]
        public void JoiningWhileTheServerCannotBeReachedGetsTheRetryAlert()
        {
            LogIn("student1");
            WhileTheServerIsUnreachable(() =>
            {
                Tap("ورود به جلسه آنلاین");
                WaitForAlert("عدم دسترسی به اینترنت");
            });
            // No tap follows the outage, yet the live page must still get its web view once the
            // server answers again.
            WaitFor<LoginInAdobeMeetingURL>(p => Screen.Contains("[web]"));
        }

        [Fact]
        public void AServerWhoseReasonPhraseIsNotOKStillServesTheClassPages()
        {
            // Only the status code tells success: HTTP/2 has no reason phrase, and servers may word it otherwise.
            var other = global::Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            // Registered before start, this middleware rewrites the reason phrase on every
            // response of the second server. That server is bound to a free port through port 0.
            other.Use((HttpContext context, Func<System.Threading.Tasks.Task> next) =>
            {
                context.Features.Get<IHttpResponseFeature>().ReasonPhrase = "Success";
                return next();
            });
            // StartAsync runs on a pool thread and is waited on, so the server is listening before
            // the app's base address points at it.
            System.Threading.Tasks.Task.Run(() => other.StartAsync()).Wait();
            var url = App._strUrl;
            // The app's base address now uses the other server's first URL with the same
            // /api/website path. The finally block puts the old address back and stops that
            // server.
            App._strUrl = other.Urls.First() + "/api/website";
            try
            {
                LogIn("student1");
                Tap("جلسات ضبط شده");
                WaitFor<ListOfRecordingPage>(p => Screen.Contains("[row 2]"));
                Tap("مشاهده جلسه ضبط شده");
                WaitFor<LoginInAdobeMeetingRecording>(p => Screen.Contains("[web]"));
                // Two Backs leave the player and then the recordings list, returning to the home
                // page.
                StubPlatform.Back(app);
                StubPlatform.Back(app);
                Tap("ورود به جلسه آنلاین");
                WaitFor<LoginInAdobeMeetingURL>(p => Screen.Contains("[web]"));
                StubPlatform.Back(app);
                Tap("جلسات ضبط شده قابل دانلود");
                WaitFor<Offline_ClassesDownload>(p => Screen.Contains("[row 2]"));
            }
            finally
            {
                App._strUrl = url;
                System.Threading.Tasks.Task.Run(() => other.StopAsync()).Wait();
            }
        }

        /// <summary>
        /// Logs in, opens the downloadable files list and waits for its second row, then returns
        /// the home page that LogIn gave.
        /// </summary>
        HomePage DownloadList()
        {
            var home = LogIn("student1");
            Tap("جلسات ضبط شده قابل دانلود");
            WaitFor<Offline_ClassesDownload>(p => Screen.Contains("[row 2]"));
            return home;
        }

        // The file is saved under the last part of its address, as the list names it.
        static readonly string FirstFile = Uri.EscapeDataString("ریاضی جلسه 1.mp4");

        /// <summary>
        /// The download folder is the value stored under "strPath" in SecureStorage, read
        /// synchronously through Result.
        /// </summary>
        static string SavedFile(string name) => Path.Combine(SecureStorage.GetAsync("strPath").Result, name);

        [Fact]
        public void DownloadShowsProgressAndSavesTheFileThatIsThenPlayedAndDeleted()
        {
            DownloadList();
            Assert.Contains("حجم فایل: 1MB | دانلود", Screen);
            Tap("دانلود");
            var page = WaitFor<DownloadPageClass>(p => Screen.Contains("دانلود به پایان رسید!"));
            // The third argument is a precision in decimal places, so ProgressValue must equal 100
            // to one decimal.
            Assert.Equal(100, ((ViewModels.Download.DownloadViewModel)page.BindingContext).ProgressValue, 1);
            Assert.Equal(Xamarin.Essentials.PermissionStatus.Granted, Permissions.CheckStatusAsync<Permissions.StorageWrite>().Result);
            // The saved name is the escaped FirstFile, not the readable title.
            Assert.True(File.Exists(SavedFile(FirstFile)));

            Tap("بازگشت");
            WaitFor<Offline_ClassesDownload>(p => Screen.Contains("| پخش | حذف"));
            // A stale file is put into the cache before playing. It is checked below to be gone
            // afterwards.
            File.WriteAllText(Path.Combine(FileSystem.CacheDirectory, "old.mp4"), "x");
            Tap("پخش");
            var movie = WaitFor<ShowOfflineMovie>();
            var player = (Core.VideoPlayer)movie.Content;
            // The player's source must be in the cache directory under the same escaped name.
            Assert.Equal(Path.Combine(FileSystem.CacheDirectory, FirstFile), player.Source);
            Assert.Equal("ریاضی جلسه 1", movie.Title);
            Assert.Contains(" / ", Screen);
            // The played file must be the whole 1,800,000 bytes.
            Assert.Equal(1800000, new FileInfo(player.Source).Length);
            Assert.False(File.Exists(Path.Combine(FileSystem.CacheDirectory, "old.mp4")));

            StubPlatform.Back(app);
            WaitFor<Offline_ClassesDownload>();
            Tap("حذف");
            WaitFor<Offline_ClassesDownload>(p => !Screen.Contains("حذف"));
            // The confirmation text is checked only after the delete, through LastAlert, together
            // with the saved file being gone.
            Assert.Contains("آیا از حذف فایل اطمینان دارید؟", LastAlert());
            Assert.False(File.Exists(SavedFile(FirstFile)));
        }

        [Fact]
        public void AFileThatIsNotWholeIsNotPlayed()
        {
            DownloadList();
            // A phone whose language writes 1,7 MB, not 1.7 MB.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Tap("دانلود");
                WaitFor<DownloadPageClass>(p => Screen.Contains("دانلود به پایان رسید!"));
                Tap("بازگشت");
                WaitFor<Offline_ClassesDownload>(p => Screen.Contains("پخش"));
                // Cutting the saved file to 100,000 bytes leaves it shorter than the whole file.
                // Play must then raise the incomplete-file alert and stay on the list.
                using (var file = File.OpenWrite(SavedFile(FirstFile)))
                    file.SetLength(100000);
                Tap("پخش");
                WaitForAlert("فایل دانلود شده، کامل نیست");
                Assert.IsType<Offline_ClassesDownload>(Current);
            }
            finally
            {
                // The culture is set back even when an assertion fails, so later tests on this
                // thread do not run under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ADownloadThatFailsShowsTheStoppedState()
        {
            LogIn("student1");
            // The address is built from the API base by swapping /api/website for a missing file's
            // path, so the download cannot succeed.
            Push(new DownloadPageClass(App._strUrl.Replace("/api/website", "/files/1/missing.mp4")));
            WaitForText("دانلود متوقف شد! لطفاً بازگشت را بزنید.");
            // In the stopped state the stop-download button must no longer show.
            Assert.DoesNotContain("توقف دانلود", Screen);
        }

        [Fact]
        public void StoppingARunningDownloadShowsTheCancelledState()
        {
            // A server that sends the headers and a first part, then stalls, keeps the download running.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var stalled = new Thread(() =>
            {
                try
                {
                    using var client = listener.AcceptTcpClient();
                    var stream = client.GetStream();
                    // Up to 4096 bytes of the request are read and ignored before the answer is
                    // sent.
                    stream.Read(new byte[4096], 0, 4096);
                    // The headers promise 1,000,000 bytes but only 1000 follow, so progress rises
                    // above zero and the download cannot finish.
                    var head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000000\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(new byte[1000], 0, 1000);
                    // The connection is held open for 3 seconds. IO and socket errors from a
                    // closed connection or stopped listener are caught so the thread simply ends.
                    Thread.Sleep(3000);
                }
                catch (IOException) { }
                catch (SocketException) { }
            }) { IsBackground = true };
            stalled.Start();
            LogIn("student1");
            Push(new DownloadPageClass("http://127.0.0.1:" + port + "/files/stalled.mp4"));
            // Waiting for progress above zero makes the stop tap land on a download that has
            // really started.
            var page = WaitFor<DownloadPageClass>(p => ((ViewModels.Download.DownloadViewModel)p.BindingContext).ProgressValue > 0);
            Tap("توقف دانلود");
            WaitForText("دانلود متوقف شد! لطفاً بازگشت را بزنید.");
            // IsDownloading must be false, so the view model itself left the running state, not
            // only the text.
            Assert.False(((ViewModels.Download.DownloadViewModel)page.BindingContext).IsDownloading);
            listener.Stop();
        }
    }
}
