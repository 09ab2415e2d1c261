/*
 * Checks the dashboard sample screens by opening each from the app menu, waiting for its page
 * type, then reading either the screen text or the live Xamarin.Forms element tree. In the text
 * checks, separate labels sit on separate newline-joined lines of Screen. The structural checks
 * walk Current.Descendants() and filter by template or view type. The performance test drives a
 * picker and then closes a modal, so the scorecard must change after the pick before the close is
 * tapped.
 */
using System.Collections.Generic;
using System.Linq;
using FormsHost;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class DashboardsTests : AppSession
    {
        public DashboardsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void DashboardCardsShowTheirCards()
        {
            OpenFromMenu("Dashboard cards");
            WaitFor<DashboardCardsPage>();
            Assert.Contains("Sales\nOrders and revenue of the week\n", Screen);
            // The cards are counted as item template instances in the tree, so four cards must
            // exist as views and not only as text.
            Assert.Equal(4, Current.Descendants().OfType<DashboardCardItemTemplate>().Count());
        }

        [Fact]
        public void MultipleTilesShowNotificationsApartFromTiles()
        {
            OpenFromMenu("Dashboard multiple tiles");
            WaitFor<DashboardMultipleTilesPage>();
            // Notifications are compared in order by the Name of the NavigationItem each template
            // is bound to, so a reordering or a third notification fails.
            Assert.Equal(new[] { "Mail", "Calendar" }, Current.Descendants().OfType<DashboardAppNotificationItemTemplate>().Select(t => ((NavigationItem)t.BindingContext).Name));
            // Tiles use a different template from the notifications, which is how the two groups
            // are told apart here.
            Assert.Equal(4, Current.Descendants().OfType<DashboardVariantItemTemplate>().Count());
            WaitForText("Meeting at 10:30");
        }

        [Fact]
        public void FlatDashboardShowsColouredTilesWithoutImages()
        {
            OpenFromMenu("Flat dashboard");
            WaitForText("Articles");
            var tile = WaitFor<FlatDashboardPage>().Descendants().OfType<DashboardItemTemplate>().First();
            // First() takes the tile's leading BoxView, its coloured background. Single() on the
            // Image also fails unless the tile holds exactly one image.
            Assert.True(tile.Descendants().OfType<BoxView>().First().IsVisible);
            Assert.False(tile.Descendants().OfType<Image>().Single().IsVisible);
        }

        [Fact]
        public void IconsDashboardShowsIconsOnColouredCircles()
        {
            OpenFromMenu("Icons dashboard");
            WaitForText("Contacts");
            var boxes = WaitFor<IconsDashboardPage>().Descendants().OfType<DashboardItemTemplate>().First().Descendants().OfType<BoxView>().ToList();
            // Index 0 is the first BoxView in tree order and must be hidden; index 1 is the circle
            // that carries the colour.
            Assert.False(boxes[0].IsVisible);
            Assert.True(boxes[1].IsVisible);
            Assert.Equal(Color.FromHex("#5F7DD4"), boxes[1].BackgroundColor);
        }

        [Fact]
        public void ImagesDashboardShowsImageTiles()
        {
            OpenFromMenu("Images dashboard");
            WaitForText("Nature");
            var image = WaitFor<ImagesDashboardPage>().Descendants().OfType<Image>().First();
            Assert.True(image.IsVisible);
            // The cast fails unless the source was set as a file image source, so the file name is
            // checked exactly.
            Assert.Equal("dashboard_travel.jpg", ((FileImageSource)image.Source).File);
        }

        [Fact]
        public void PerformanceDashboardShowsThePickedPeriodsScorecardsAndCloses()
        {
            OpenFromMenu("Performance Dashboard Navigation Page");
            WaitFor<PerformanceDashboardPage>();
            Assert.Contains("This week\n", Screen);
            Assert.Contains("26\nOpened", Screen);
            // Picker lines show the name, the selected item, then every option in brackets, so the
            // default selection and the option order are checked together.
            Assert.Contains("[picker CalendarPicker] This week (This week, This month, This year)", Screen);
            // Pick returns false if the option is not found. The wait that follows shows the
            // scorecards reloaded, with the opened count moving from 26 to 112.
            Assert.True(StubPlatform.Pick((Picker)StubPlatform.Find(Current, "CalendarPicker"), "This month"));
            WaitForText("112\nOpened");
            Assert.Contains("This month\n", Screen);
            Tap("close_icon.png");
            // Closing takes effect asynchronously, so the modal stack is polled until it is empty
            // within the shared Wait time.
            Assert.True(StubPlatform.RunUntil(() => app.MainPage.Navigation.ModalStack.Count == 0, Wait));
        }

        [Fact]
        public void TaskBrowserTabsSwitchBetweenWorkspacesAndProjects()
        {
            OpenFromMenu("Task browser");
            WaitFor<TaskBrowserPage>();
            // The default tab is Workspaces: its count shows while the project name does not.
            WaitForText("8 tasks remaining");
            Assert.DoesNotContain("Mobile app", Screen);
            Tap("Projects");
            WaitForText("Mobile app");
            Assert.DoesNotContain("Design", Screen);
            Tap("Workspaces");
            WaitForText("Design");
        }

        [Fact]
        public void TaskOverviewShowsSummariesAndPeopleWithTheirChangeColoured()
        {
            OpenFromMenu("Task overview");
            WaitFor<TaskOverviewPage>();
            // The three summaries must appear in this exact order, each label followed by its
            // number on the next line.
            Assert.Contains("Urgent\n8\nMaintenance\n14\nClosed\n32", Screen);
            Assert.Contains("[row 2] Ben Clark | DEVELOPMENT | -8%", Screen);
            // The pill buttons live in the realised cells, not in the bound data, so the cells are
            // reached through ITemplatedItemsView.
            var rows = ((ITemplatedItemsView<Cell>)Current.Descendants().OfType<ListView>().Single()).TemplatedItems;
            var pills = rows.Select(c => ((ViewCell)c).View.Descendants().OfType<Button>().Single());
            // Expected colours come from application resources. If a key is missing, TryGetValue
            // leaves null, which cannot equal a boxed colour.
            Application.Current.Resources.TryGetValue("OkColor", out var ok);
            Application.Current.Resources.TryGetValue("ErrorColor", out var error);
            // The pills must read ok, error, ok, error in row order; the second row, shown above
            // at -8%, is the one coloured as an error.
            Assert.Equal(new[] { ok, error, ok, error }, pills.Select(b => (object)b.TextColor));
        }
    }
}
