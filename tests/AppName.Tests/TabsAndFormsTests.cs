/*
 * Tests of the sample pages reached from the menu: tab controls, login and signup forms, password
 * recovery and data forms. Each test opens an entry, waits for a text that marks the page, then
 * taps or types and checks the text rendering in Screen. Tabs are tapped by their visible labels.
 * The modal login-style pages must close back to the home page with the modal stack empty.
 */
using System.Collections.Generic;
using System.Linq;
using FormsHost;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class TabsAndFormsTests : AppSession
    {
        public TabsAndFormsTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// The three tab samples show the same friends and chat content, so one theory covers all
        /// of them.
        /// </summary>
        [Theory]
        [InlineData("Tab control Android sample")]
        [InlineData("Tab control bottom placement sample")]
        [InlineData("Tab control iOS sample")]
        public void TabSampleShowsFriendsThenMessagesOnTap(string name)
        {
            OpenFromMenu(name);
            WaitForText("Maria Lopez");
            Tap("Chat timeline");
            WaitForText("Hi! Are we still on for the review today?");
            // After switching tabs the friends text is gone, which shows that Screen renders only
            // the selected tab.
            Assert.DoesNotContain("Maria Lopez", Screen);
        }

        [Fact]
        public void CustomTabSampleStartsOnTasksAndSwitchesToFriendsAndMessages()
        {
            OpenFromMenu("Tab control custom sample");
            WaitForText("No pending tasks today");
            // Tabs here are labelled by counts such as "7" and "5+", and Tap matches those labels
            // as plain text.
            Tap("7");
            WaitForText("Maria Lopez");
            Assert.DoesNotContain("No pending tasks today", Screen);
            Tap("5+");
            WaitForText("Perfect, see you there.");
        }

        [Fact]
        public void TabPageSwitchesPageOnTap()
        {
            OpenFromMenu("Tab");
            // In the tab rendering a trailing "*" marks the selected tab, so after the tap the
            // mark must move to Page 2.
            WaitForText("[tab] Page 1 *");
            Tap("Page 2");
            WaitForText("[tab] Page 2 *");
        }

        [Theory]
        [InlineData("Full Background Login Page", "Welcome back")]
        [InlineData("Full Background Signup Page", "Register with Google")]
        [InlineData("Sign up", "Use your credentials to log in")]
        [InlineData("Tabbed Login Page", "Remember me?")]
        public void LoginFormHidesThePasswordAndClosesBackToTheHome(string name, string text)
        {
            OpenFromMenu(name);
            WaitForText(text);
            // The Entry is found by its Password placeholder because these forms are not reached
            // by name; First throws if no such Entry exists.
            StubPlatform.Type(Current.Descendants().OfType<Entry>().First(e => e.Placeholder == "Password"), "secret");
            // A password entry renders its text as bullets after the closing bracket, so "secret"
            // never appears on Screen.
            Assert.Contains("] ••••••", Screen);
            Tap("✕");
            WaitFor<GalmeniaViews.HomePage>();
            // Closing with "✕" must pop the modal, not push the home page on top of it.
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void TabbedLoginSwitchesToSignup()
        {
            OpenFromMenu("Tabbed Login Page");
            Tap("Signup");
            WaitForText("Sign in with Google");
            Assert.DoesNotContain("Remember me?", Screen);
        }

        [Fact]
        public void PasswordRecoveryShowsTheErrorOnlyForABadAddress()
        {
            OpenFromMenu("Password recovery");
            WaitForText("Forgot your password?");
            // The validation message is hidden before any input.
            Assert.DoesNotContain("Please enter a valid email", Screen);
            Type("email", "dana@");
            // "dana@" has no domain, so the message appears.
            WaitForText("Please enter a valid email");
            Type("email", "dana@example.com");
            // A complete address hides the message again, so validation runs on each change and
            // not only once.
            Assert.DoesNotContain("Please enter a valid email", Screen);
            Tap("✕");
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }

        [Theory]
        [InlineData("Employee form", "Track hours")]
        [InlineData("Organization form", "Contact email")]
        public void FormShowsItsFields(string name, string text)
        {
            OpenFromMenu(name);
            WaitForText(text);
            // Both forms show a Save action next to their fields.
            Assert.Contains("Save", Screen);
        }
    }
}
