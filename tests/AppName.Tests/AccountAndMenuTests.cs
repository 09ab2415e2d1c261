/*
 * End-to-end tests of the account pages and the side menu. Each test starts a new App through the
 * AppSession helpers and logs in against the in-process API. It then types, taps and polls
 * StubPlatform until the page type, the screen text or the last alert matches. Confirmation codes
 * are read from what the server writes to Console, so RequestCode redirects Console.Out only while
 * a send is pending. Tests of what is kept restart the app with keepSaved and then check the
 * stored values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AppName.GalmeniaViews;
using AppName.GalmeniaViews.MenuPage;
using FormsHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class AccountAndMenuTests : AppSession
    {
        public AccountAndMenuTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// The cast throws if the main page is not a MasterDetailPage, so use this only after LogIn
        /// has finished.
        /// </summary>
        MasterDetailPage Shell => (MasterDetailPage)app.MainPage;

        [Fact]
        public void TheMenuOpensTheChosenEntryAndClosesAndTheSameEntryWorksAgain()
        {
            LogIn("student1");
            Shell.IsPresented = true;
            // The screen lists menu rows from 1, each as an icon token, a bar and the entry name,
            // so row 2 is the entry tapped below.
            Assert.Matches(@"\[row 1\] \S+ \| خانه", Screen);
            Assert.Matches(@"\[row 2\] \S+ \| تغییر رمز", Screen);
            // Tapping a row must both hide the menu and put the chosen page in Detail.
            StubPlatform.TapRow(Current, 2);
            Assert.False(Shell.IsPresented);
            var first = Assert.IsType<ChangePassword>(Shell.Detail);
            Shell.IsPresented = true;
            StubPlatform.TapRow(Current, 2);
            // Choosing the same entry again must build a new ChangePassword page, not show the old
            // one.
            Assert.NotSame(first, Assert.IsType<ChangePassword>(Shell.Detail));
            Shell.IsPresented = true;
            StubPlatform.TapRow(Current, 1);
            // The home entry sits inside a NavigationPage, while ChangePassword is put in Detail
            // directly.
            Assert.IsType<HomePage>(((NavigationPage)Shell.Detail).CurrentPage);
        }

        [Fact]
        public void ChangingThePasswordNeedsSixMatchingCharactersAndThenOnlyTheNewOneLogsIn()
        {
            LogIn("student2");
            ChooseFromMenu("تغییر رمز");
            // Five characters is too short, so send must raise no alert.
            Type("passwordEntry", "abc12");
            Type("txtPassword", "abc12");
            Tap("btnSend");
            // The condition never holds, so this only runs the UI for 300 ms, which gives any
            // alert time to appear.
            StubPlatform.RunUntil(() => false, TimeSpan.FromMilliseconds(300));
            Assert.Null(LastAlert());
            // Seven characters that differ only in the last one, so the mismatch message shows and
            // send still does nothing.
            Type("passwordEntry", "abcdef7");
            Type("txtPassword", "abcdef8");
            Assert.Contains("Passwords do not match", Screen);
            Tap("btnSend");
            StubPlatform.RunUntil(() => false, TimeSpan.FromMilliseconds(300));
            Assert.Null(LastAlert());

            // Once the confirmation matches, the message goes away and send goes through.
            Type("txtPassword", "abcdef7");
            Assert.DoesNotContain("Passwords do not match", Screen);
            Tap("btnSend");
            WaitForAlert("تغییر رمز با موفقیت انجام شد");
            Assert.True(StubPlatform.RunUntil(() => app.MainPage is MainPage shell && shell.Detail is NavigationPage, Wait));
            // The new password is stored in SecureStorage under the same key as the password
            // entry's name.
            Assert.Equal("abcdef7", SecureStorage.GetAsync("txtPassword").Result);

            // LogIn only returns once the home page shows, so the new password must work. A fresh
            // start with LogIn's default password must then end in an error alert on the login
            // page.
            LogIn("student2", "abcdef7");
            Start();
            Type("txtUserName", "student2");
            Type("txtPassword", "123456");
            Tap("btnLogin");
            WaitForAlert("خطا");
            Assert.IsType<LoginPage>(Current);
        }

        /// <summary>
        /// Runs the two steps of a confirmation page and gives the code the server wrote to its console.
        /// </summary>
        string RequestCode(string entry, string value, string sentTo)
        {
            var output = new StringWriter();
            // The old writer is kept so that the finally block can restore it even when the wait
            // fails.
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Type(entry, value);
                Tap("btnSend");
                // Waits until the server's console shows the channel and the value, for example
                // "SMS to 09124444444". The code is in the same captured output.
                Assert.True(StubPlatform.RunUntil(() => output.ToString().Contains(sentTo + " " + value), Wait));
            }
            finally
            {
                Console.SetOut(console);
            }
            // This same text must not show after a rejected address, which the tests check before
            // calling this helper.
            WaitForText("ارسال کد");
            // Takes the digits after the first "code " in the captured output.
            return Regex.Match(output.ToString(), @"code (\d+)").Groups[1].Value;
        }

        [Fact]
        public void ConfirmingTheEmailTakesTheRightCodeAndIsKept()
        {
            LogIn("student3");
            Assert.Contains("ایمیل شما تائید نشده است.", Screen);
            Tap("تائید ایمیل");
            WaitFor<ConfirmEmail>();
            // An invalid address shows the validation message, and send must not reach the code
            // step.
            Type("txtEmail", "not-an-address");
            Assert.Contains("Please enter a valid email", Screen);
            Tap("btnSend");
            Assert.DoesNotContain("ارسال کد", Screen);

            var code = RequestCode("txtEmail", "s3@mail.info", "E-mail to");
            // Putting a 1 in front of the code makes a different string, so an error alert must
            // follow. The real code then leads back home.
            Type("txtConfirmCode", "1" + code);
            Tap("btnSend");
            WaitForAlert("کد تأیید صحیح نمی باشد .");
            Type("txtConfirmCode", code);
            Tap("btnSend");
            WaitFor<HomePage>(p => Screen.Contains("ایمیل شما تائید شده است."));
            // After confirming, the toolbar item that opened this page shows as disabled.
            Assert.Contains("[toolbar] تائید ایمیل (disabled)", Screen);

            // The restart keeps the saved data, so the confirmed address must still be in
            // App._Email.
            Start(keepSaved: true);
            Assert.Equal("s3@mail.info", App._Email);
        }

        [Fact]
        public void ConfirmingTheMobileTakesElevenDigitsAndTheRightCode()
        {
            LogIn("student3");
            Tap("تائید موبایل");
            WaitFor<ConfirmMobile>();
            // Seven digits, short of the eleven needed, so send must not reach the code step.
            Type("txtMobile", "0912333");
            Tap("btnSend");
            Assert.DoesNotContain("ارسال کد", Screen);

            var code = RequestCode("txtMobile", "09124444444", "SMS to");
            Type("txtConfirmCode", code);
            Tap("btnSend");
            WaitFor<HomePage>(p => Screen.Contains("موبایل شما تائید شده است."));

            Start(keepSaved: true);
            Assert.Equal("09124444444", App._Mobile);
            // LogIn wipes the saved data before starting, so the confirmed note must show again
            // without it.
            LogIn("student3");
            Assert.Contains("موبایل شما تائید شده است.", Screen);
        }

        [Fact]
        public void ACodeThatCouldNotBeRequestedIsSaidAndTheAddressStaysOpen()
        {
            LogIn("student4");
            // Each round is a toolbar label, an entry name and a value: first the email page, then
            // the mobile page.
            foreach (var (toolbar, entry, value) in new[] { ("تائید ایمیل", "txtEmail", "s4@mail.info"), ("تائید موبایل", "txtMobile", "09124444444") })
            {
                // The previous round ends by closing the confirmation page, so each round first
                // waits for the home page's rows.
                WaitFor<HomePage>(p => Screen.Contains("[row 1]"));
                Tap(toolbar);
                // Send goes to a port that nothing listens on, so the request fails and an error
                // alert must show.
                WhileTheServerIsUnreachable(() =>
                {
                    Type(entry, value);
                    Tap("btnSend");
                    WaitForAlert("ارسال کد با خطا انجام شد");
                });
                // After the failure the address entry must still be editable, so the user can try
                // again.
                Assert.True(Current.FindByName<Entry>(entry).IsEnabled);
                Assert.Contains("دریافت کد", Screen);
                // Cleared because WaitForAlert reads only the latest alert; otherwise this round's
                // alert would satisfy the next round.
                lock (StubPlatform.Alerts)
                    StubPlatform.Alerts.Clear();
                Tap("✕");
            }
        }

        [Fact]
        public void EverySampleInTheCatalogOpensFromTheMenu()
        {
            LogIn("student1");
            // ChooseFromMenu fails if a catalog name has no menu entry.
            foreach (var sample in SamplesCatalog.Samples)
            {
                var before = Current;
                ChooseFromMenu(sample.Name);
                // The sample name is the assertion message, so a failure says which sample did not
                // open.
                Assert.True(StubPlatform.RunUntil(() => Current != before, Wait), sample.Name);
                // Samples may open popups or modal pages. Popups are popped first, then modals,
                // until both stacks are empty, so the next choice starts from the shell.
                while (PopupOrModalOpen())
                    if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync().Wait();
                    else
                        app.MainPage.Navigation.PopModalAsync().Wait();
                StubPlatform.Pump();
            }
        }

        /// <summary>
        /// True while either the popup stack or the main page's modal stack holds a page.
        /// </summary>
        bool PopupOrModalOpen() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0 || app.MainPage.Navigation.ModalStack.Count > 0;
    }
}
