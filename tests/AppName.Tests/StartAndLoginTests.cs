/*
 * Tests of start-up and login against the API fixture, checking which page appears and what the
 * login leaves in Xamarin.Essentials SecureStorage. Start opens the app with nothing stored, while
 * Start(keepSaved: true) restarts it with the stored values kept. LogIn signs in a named test user
 * first, so later steps run inside the main shell. The last test sends console output to a buffer
 * to read the error report that a failing page writes.
 */
using System.IO;
using System.Linq;
using AppName.GalmeniaViews;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class StartAndLoginTests : AppSession
    {
        public StartAndLoginTests(ApiFixture api) : base(api) { }

        [Fact]
        public void StartWithNothingSavedShowsTheLogin()
        {
            Start();
            Assert.IsType<LoginPage>(WaitFor<LoginPage>());
        }

        [Fact]
        public void WrongPasswordShowsTheServersMessageAndStays()
        {
            Start();
            WaitFor<LoginPage>();
            Type("txtUserName", "student1");
            Type("txtPassword", "wrong-password");
            Tap("btnLogin");
            // The wrong password shows an alert carrying this text, and the app stays on the login
            // page.
            WaitForAlert("خطا");
            Assert.IsType<LoginPage>(Current);
            // A failed login must store no UserCode, so a restart would still show the login page.
            Assert.Null(Xamarin.Essentials.SecureStorage.GetAsync("UserCode").Result);
        }

        [Fact]
        public void EmptyFieldsKeepTheLoginScreenWithFocusOnThem()
        {
            Start();
            var page = WaitFor<LoginPage>();
            // Focus requests are recorded in the order they happen, so the assertion below checks
            // their sequence as well as which fields were asked for.
            var focused = new System.Collections.Generic.List<string>();
            foreach (var name in new[] { "txtUserName", "txtPassword" })
                page.FindByName<Entry>(name).FocusChangeRequested += (s, e) => focused.Add(name);
            // First try: a user name but no password, so the login asks for focus on the password
            // field.
            Type("txtUserName", "student1");
            Tap("btnLogin");
            // Second try: the name is cleared and a password is given, so the focus request goes
            // to the user name field.
            Type("txtUserName", "");
            Type("txtPassword", "123456");
            Tap("btnLogin");
            Assert.Equal(new[] { "txtPassword", "txtUserName" }, focused);
            Assert.IsType<LoginPage>(Current);
        }

        [Fact]
        public void RightCredentialsShowTheShellWithMenuAndClasses()
        {
            LogIn("student1");
            Assert.IsType<MainPage>(app.MainPage);
            Assert.IsType<MainMenuPage>(((MasterDetailPage)app.MainPage).Master);
            // Rows are the Screen lines that start with "[row"; this user has exactly two.
            var rows = StubPlatform_Rows();
            Assert.Equal(2, rows.Length);
            Assert.Contains("ورود به جلسه آنلاین", rows[0]);
            Assert.Contains("جلسات ضبط شده قابل دانلود", rows[0]);
            // This text is the start of the second text checked in row 0, so row 1 contains
            // neither of them.
            Assert.DoesNotContain("جلسات ضبط شده", rows[1]);
            // A successful login stores UserCode, and a restart with keepSaved depends on it.
            Assert.NotNull(Xamarin.Essentials.SecureStorage.GetAsync("UserCode").Result);
        }

        [Fact]
        public void AUserWithNoMobileNumberLogsInAndTheLoginIsKept()
        {
            LogIn("student4");
            // A user without a mobile number gets an empty string stored, not a missing key, and
            // the saved login still opens the main page on restart.
            Assert.Equal("", Xamarin.Essentials.SecureStorage.GetAsync("txtMobile").Result);
            Start(keepSaved: true);
            Assert.IsType<MainPage>(app.MainPage);
        }

        [Fact]
        public void StartAgainWithASavedLoginShowsTheMainPageAtOnce()
        {
            LogIn("student1");
            Start(keepSaved: true);
            Assert.IsType<MainPage>(app.MainPage);
            // The predicate ignores the page and polls Screen until the second row has appeared.
            WaitFor<HomePage>(p => Screen.Contains("[row 2]"));
        }

        [Fact]
        public void AFailureInsideAPageIsPostedWithTheUserName()
        {
            LogIn("student1");
            var output = new StringWriter();
            var console = System.Console.Out;
            // Console output is captured so the error report can be read; the finally block puts
            // the old writer back even when an assertion fails.
            System.Console.SetOut(output);
            try
            {
                // A stored approval flag that is not a boolean makes the home page fail as it appears.
                Xamarin.Essentials.SecureStorage.SetAsync("_EmailApprove", "not-a-flag").Wait();
                Start(keepSaved: true);
                // RunUntil keeps the stub platform running until the condition holds or Wait runs
                // out, and returns whether the condition was met.
                Assert.True(FormsHost.StubPlatform.RunUntil(() => output.ToString().Contains("ApplicationError"), Wait));
            }
            finally
            {
                System.Console.SetOut(console);
            }
            // The error report must name the user who was logged in.
            Assert.Contains("user=student1", output.ToString());
        }

        string[] StubPlatform_Rows() => Screen.Split('\n').Where(l => l.StartsWith("[row")).ToArray();
    }
}
