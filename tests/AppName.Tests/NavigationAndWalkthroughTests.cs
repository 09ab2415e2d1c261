/*
 * Covers the navigation list samples, the walkthroughs, the welcome screens, the empty state and
 * the responsive helpers. List tests match row text in which cells are joined by vertical bars and
 * rows carry numbers. Walkthrough tests step through with Next and check which step is visible or
 * how its views were set. Screens opened modally must close back to the home page, which
 * WaitClosed checks. The orientation test changes shared device state and restores it in a finally
 * block.
 */
using System.Collections.Generic;
using System.Linq;
using FormsHost;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class NavigationAndWalkthroughTests : AppSession
    {
        public NavigationAndWalkthroughTests(ApiFixture api) : base(api) { }

        // The modal is gone and the page it was opened over shows again.
        void WaitClosed()
        {
            // The modal stack is polled up to the shared Wait time. On failure, the current screen
            // text is added to the message.
            Assert.True(StubPlatform.RunUntil(() => app.MainPage.Navigation.ModalStack.Count == 0, Wait), "still open:\n" + Screen);
            WaitFor<GalmeniaViews.HomePage>();
        }

        [Fact]
        public void NavigationCardsListShowsItsItemsAndKeepsTheTappedOne()
        {
            OpenFromMenu("Navigation cards list");
            var page = WaitFor<NavigationCardsListPage>();
            Assert.Contains("Articles | › | 12 items", Screen);
            Assert.Contains("| Settings | › | 4 items", Screen);
            // Tapping the second row stores that item in the view model's SelectedItem.
            Assert.True(StubPlatform.TapRow(page, 2));
            Assert.Equal("Ecommerce", ((NavigationItem)((NavigationViewModel)page.BindingContext).SelectedItem).Name);
        }

        [Fact]
        public void NavigationCardsDescriptionListShowsCategoryAndDescriptions()
        {
            OpenFromMenu("Navigation Cards Description List Page");
            WaitFor<NavigationCardsDescriptionListPage>();
            // The category header sits directly above the first row, whose description follows the
            // title after a bar.
            Assert.Contains("Travel guides\n[row 1] Packing light | What to take for a week away with only a small bag.", Screen);
            Assert.Contains("[row 4] Staying safe |", Screen);
        }

        [Fact]
        public void NavigationFlatListShowsItsItems()
        {
            OpenFromMenu("Navigation flat list");
            WaitFor<NavigationFlatListPage>();
            Assert.Contains("Inbox | 24 items", Screen);
            Assert.Contains("| Archive | 130 items", Screen);
        }

        [Fact]
        public void NavigationListWithIconsShowsCountsInBadges()
        {
            OpenFromMenu("Navigation list with icons");
            WaitFor<NavigationListWithIconsPage>();
            // The badge count sits between the title and the chevron.
            Assert.Contains("| Music | 36 | ›", Screen);
            Assert.Contains("| Books | 6 | ›", Screen);
        }

        [Fact]
        public void NavigationListWithImagesShowsItsItems()
        {
            OpenFromMenu("Navigation list with images");
            WaitFor<NavigationListWithImagesPage>();
            Assert.Contains("[row 1] Beaches | 18 items", Screen);
            Assert.Contains("[row 3] Cities | 25 items", Screen);
        }

        [Fact]
        public void WalkthroughGoesThroughItsStepsInTheirColoursAndFinishCloses()
        {
            OpenFromMenu("Walkthrough Page");
            WaitFor<WalkthroughPage>();
            // Each step's title and subtitle appear on consecutive lines.
            Assert.Contains("Welcome\nGlad to have you here", Screen);
            Tap("Next");
            WaitForText("Save time\nGet more done in less time");
            Assert.DoesNotContain("Welcome", Screen);
            // Each step has its own colour, and on the second step the Next button takes that
            // colour.
            Assert.Equal(Color.FromHex("#7C4ECD"), ((Button)StubPlatform.Find(Current, "Next")).BackgroundColor);
            Tap("Next");
            WaitForText("Learn\nLearn how everything works in a few steps");
            // The last step shows Finish in place of Next, and Finish closes the modal.
            Tap("Finish");
            WaitClosed();
        }

        [Fact]
        public void WalkthroughFlatClosesFromItsCloseMark()
        {
            OpenFromMenu("Walkthrough Flat Page");
            WaitFor<WalkthroughFlatPage>();
            Assert.Contains("Welcome\nGlad to have you here", Screen);
            Tap("✕");
            WaitClosed();
        }

        [Fact]
        public void WalkthroughIllustrationSkipsFromAnyStep()
        {
            OpenFromMenu("Walkthrough Illustration Page");
            WaitFor<WalkthroughIllustrationPage>();
            Tap("Next");
            WaitForText("Save time");
            // Skip works from the second step, not only from the first.
            Tap("SKIP");
            WaitClosed();
        }

        [Fact]
        public void WalkthroughImageShowsTheFirstStepAndKeepsTheOthersHidden()
        {
            OpenFromMenu("Walkthrough Image Page");
            var page = WaitFor<WalkthroughImagePage>();
            Assert.Contains("SKIP\nWelcome\nGlad to have you here\nNext", Screen);
            Assert.DoesNotContain("Save time", Screen);
            // Only the first header is opaque; the headers of later steps stay at opacity zero.
            var headers = page.Steps.Select(s => ((WalkthroughImageStepTemplate)s).FindByName<Label>("headerLabel").Opacity);
            Assert.Equal(new[] { 1d, 0d, 0d }, headers);
        }

        [Fact]
        public void WalkthroughMinimalResetsTheStepItLeavesAndAnimatesTheNext()
        {
            OpenFromMenu("Walkthrough Minimal Page");
            var page = WaitFor<WalkthroughMinimalPage>();
            Tap("Next");
            WaitForText("Save time");
            var images = page.Steps.Select(s => ((WalkthroughMinimalStepItemTemplate)s).FindByName<Label>("image")).ToList();
            // The step that was left is set back to opacity 0, rotation -40 and scale 1.8. The
            // current step ends at full opacity, with no rotation and normal scale.
            Assert.Equal((0d, -40d, 1.8), (images[0].Opacity, images[0].Rotation, images[0].Scale));
            Assert.Equal((1d, 0d, 1d), (images[1].Opacity, images[1].Rotation, images[1].Scale));
        }

        [Fact]
        public void WelcomeOpensTheImageWalkthroughWhoseCloseEndsTheWelcome()
        {
            OpenFromMenu("Welcome");
            WaitFor<WelcomePage>();
            Assert.Contains("کلاس آپ\nUI KIT\nSample screens for your app", Screen);
            // The walkthrough opens over the welcome screen, and skipping it closes both, landing
            // on the home page.
            Tap("Take the walkthrough");
            WaitFor<WalkthroughImagePage>();
            Tap("SKIP");
            WaitClosed();
        }

        [Fact]
        public void WelcomeSkipClosesIt()
        {
            OpenFromMenu("Welcome");
            WaitFor<WelcomePage>();
            Tap("Skip");
            WaitClosed();
        }

        [Fact]
        public void WelcomeStarterShowsItsWelcome()
        {
            OpenFromMenu("Welcome starter");
            WaitFor<WelcomeStarterPage>();
            Assert.Contains("Welcome to کلاس آپ\nA starting point for your app", Screen);
        }

        [Fact]
        public void EmptyStateIsPushedAndDoneGoesBack()
        {
            OpenFromMenu("Empty state");
            WaitFor<EmptyStatePage>();
            Assert.Contains("There is nothing here", Screen);
            Tap("Done");
            // The empty state is pushed, not shown modally, so Done pops it back to the home page.
            WaitFor<GalmeniaViews.HomePage>();
        }

        [Fact]
        public void ResponsiveHelpersFollowTheOrientation()
        {
            OpenFromMenu("Responsive Helpers Page");
            WaitFor<ResponsiveHelpersPage>();
            Assert.Contains("Portrait layout", Screen);
            // Device.Info is shared across tests, so the finally block restores portrait even when
            // an assertion fails.
            try
            {
                Device.Info.CurrentOrientation = Xamarin.Forms.Internals.DeviceOrientation.Landscape;
                WaitForText("Landscape layout");
                Assert.DoesNotContain("Portrait layout", Screen);
            }
            finally
            {
                Device.Info.CurrentOrientation = Xamarin.Forms.Internals.DeviceOrientation.Portrait;
            }
        }
    }
}
