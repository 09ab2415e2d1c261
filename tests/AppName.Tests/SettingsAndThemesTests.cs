/*
 * Each test opens one menu entry and waits until every expected text has appeared on the current
 * page, using the navigation and waiting helpers inherited from AppSession. Most tests only check
 * texts through Shows; the Rich About test also checks the page title. The theme test taps rows
 * and then reads tick state through Box, which starts at the element that shows a text and climbs
 * to the enclosing Checkbox.
 */
using AppName.Core;
using Xunit;

namespace AppName.Tests
{
    public class SettingsAndThemesTests : AppSession
    {
        public SettingsAndThemesTests(ApiFixture api) : base(api) { }

        [Fact]
        public void SettingsShowsTheAccountAndTheConnectedNetworks() =>
            Shows("Settings", "Your account", "Jordan Lee | Days logged in", "name@example.com", "Phone number",
                "Connect your account", "[on] Facebook", "[off] Twitter", "Save changes", "Delete account");

        [Fact]
        public void CustomSettingsShowsItsSectionsAndRows() =>
            Shows("Custom settings", "GENERAL", "Display global issues", "Clear image cache", "SOCIAL NETWORKS", "Twitter", "Facebook", "LinkedIn");

        [Fact]
        public void ProfileShowsTheSamplePerson() =>
            Shows("Profile", "Jordan Lee", "Designer and photographer.", "1629");

        [Fact]
        public void AboutShowsUsOurMissionAndTeam() =>
            Shows("About", "About us", "Who we are and what we do", "Our mission", "What we work for", "Our team", "How we get there");

        [Fact]
        public void RichAboutShowsUsOurMissionAndTeamUnderTheAboutTitle()
        {
            // The menu name differs from the title, so the text checks alone would not show which
            // page opened.
            Shows("Rich About Page", "About us", "Who we are and what we do", "What we work for", "How we get there");
            // The Rich About Page entry opens a page whose title is plain "About".
            Assert.Equal("About", Current.Title);
        }

        [Fact]
        public void ThemeOverviewTicksAnOpenItemAndKeepsTheDoneOnesTicked()
        {
            Shows("Theme Overview Page", "Review the new colours", "Try the dark variant", "Pick an accent colour", "Choose the fonts");
            // Both rows are tapped by their visible text, so Box must look upwards from that text
            // to reach the checkbox that owns it.
            Tap("Review the new colours");
            Tap("Pick an accent colour");
            Assert.True(Box("Review the new colours").IsChecked);
            // This row is not tapped, so it must stay unticked; tapping one row must not change
            // the others.
            Assert.False(Box("Try the dark variant").IsChecked);
            Assert.True(Box("Pick an accent colour").IsChecked);
        }

        /// <summary>
        /// Texts are awaited in the order given, and each wait runs after the page has opened; with
        /// no texts the helper only opens the page.
        /// </summary>
        void Shows(string menuName, params string[] texts)
        {
            OpenFromMenu(menuName);
            foreach (var text in texts)
                WaitForText(text);
        }

        Checkbox Box(string text)
        {
            // Find returns the element on the current page that shows the text, which may be a
            // label inside the checkbox and not the checkbox itself.
            var e = FormsHost.StubPlatform.Find(Current, text);
            // The loop stops at the nearest Checkbox, which can be the found element itself when
            // nothing needs climbing.
            while (!(e is Checkbox))
                e = e.Parent;
            return (Checkbox)e;
        }
    }
}
