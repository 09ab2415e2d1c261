using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// The sample screens that the side menu offers after the class app's own entries.
    /// </summary>
    public static class SamplesCatalog
    {
        public static List<MainMenuEntry> Samples { get; } = new List<MainMenuEntry>();

        public static void Initialize()
        {
            if (Samples.Count > 0)
                return;

            InNavigation(Resx.AppResources.PageTitleDashboardCards, "\ue871", () => new DashboardCardsPage());
            InNavigation(Resx.AppResources.PageTitleDashboardMultipleTiles, "\ue8f0", () => new DashboardMultipleTilesPage());
            InNavigation(Resx.AppResources.PageTitleFlatDashboard, "\ue871", () => new FlatDashboardPage());
            InNavigation(Resx.AppResources.PageTitleIconsDashboard, "\ue871", () => new IconsDashboardPage());
            InNavigation(Resx.AppResources.PageTitleImagesDashboard, "\ue871", () => new ImagesDashboardPage());
            Modal("Performance Dashboard Navigation Page", "\ue6e1", () => new PerformanceDashboardNavigationPage(new PerformanceDashboardPage()));
            InNavigation(Resx.AppResources.PageTitleTaskBrowser, "\ue8f9", () => new TaskBrowserPage());
            InNavigation(Resx.AppResources.PageTitleTaskOverview, "\ue8f9", () => new TaskOverviewPage());

            InNavigation(Resx.AppResources.PageTitleNavigationCardsList, "\ue896", () => new NavigationCardsListPage());
            InNavigation("Navigation Cards Description List Page", "\ue896", () => new NavigationCardsDescriptionListPage());
            InNavigation(Resx.AppResources.PageTitleNavigationFlatList, "\ue896", () => new NavigationFlatListPage());
            InNavigation(Resx.AppResources.PageTitleNavigationListWithIcons, "\ue896", () => new NavigationListWithIconsPage());
            InNavigation(Resx.AppResources.PageTitleNavigationListWithImages, "\ue896", () => new NavigationListWithImagesPage());
            Modal("Walkthrough Page", "\ue8e5", () => new WalkthroughPage());
            Modal("Walkthrough Flat Page", "\ue8e5", () => new WalkthroughFlatPage());
            Modal("Walkthrough Illustration Page", "\ue8e5", () => new WalkthroughIllustrationPage());
            Modal("Walkthrough Image Page", "\ue8e5", () => new WalkthroughImagePage());
            Modal("Walkthrough Minimal Page", "\ue8e5", () => new WalkthroughMinimalPage());
            Modal(Resx.AppResources.PageTitleWelcome, "\ue88e", () => new NavigationPage(new WelcomePage()));
            InNavigation(Resx.AppResources.PageTitleWelcomeStarter, "\ue88e", () => new WelcomeStarterPage());
            Pushed(Resx.AppResources.PageTitleEmptyState, "\ue14c", () => new EmptyStatePage());
            InNavigation("Responsive Helpers Page", "\ue1b1", () => new ResponsiveHelpersPage());
        }

        /// <summary>
        /// A screen that pushes others, shown in the detail inside its own NavigationPage.
        /// </summary>
        static void InNavigation(string name, string icon, Func<Page> create) =>
            Add(name, icon, (nav, openAsRoot) => { openAsRoot(new NavigationPage(create())); return Task.CompletedTask; });

        /// <summary>
        /// A screen that closes itself, or a navigation page with a close item, pushed modally.
        /// </summary>
        static void Modal(string name, string icon, Func<Page> create) =>
            Add(name, icon, (nav, openAsRoot) => nav.PushModalAsync(create()));

        /// <summary>
        /// A screen that closes itself with PopAsync, pushed over the current detail page.
        /// </summary>
        static void Pushed(string name, string icon, Func<Page> create) =>
            Add(name, icon, (nav, openAsRoot) =>
            {
                if (Application.Current.MainPage is MasterDetailPage shell && shell.Detail is NavigationPage detail)
                {
                    shell.IsPresented = false;
                    return detail.PushAsync(create());
                }
                openAsRoot(new NavigationPage(create()));
                return Task.CompletedTask;
            });

        /// <summary>
        /// A dialog shown over the current page.
        /// </summary>
        static void Popup(string name, string icon, Func<PopupPage> create) =>
            Add(name, icon, (nav, openAsRoot) => PopupNavigation.Instance.PushAsync(create()));

        static void Add(string name, string icon, Func<INavigation, Action<Page>, Task> open) =>
            Samples.Add(new MainMenuEntry { Name = name, Icon = icon, Open = open });
    }
}
