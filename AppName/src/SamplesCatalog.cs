/*
 * Builds, once, the list of side-menu entries for the sample screens, each pairing a title and an
 * icon text with an Open delegate that shows its screen in one of four ways. Initialize fills
 * Samples through InNavigation, Modal, Pushed and Popup. Each of these wraps a page factory into a
 * delegate that takes the INavigation and an openAsRoot callback, and Add wraps that again so that
 * opening first closes a MasterDetailPage menu. Pages are built only when an entry is opened, and
 * each open calls the factory anew, so every open gets a fresh page.
 */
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
        /// <summary>
        /// Entries stay in the order Initialize adds them; the list is empty until Initialize has
        /// run.
        /// </summary>
        public static List<MainMenuEntry> Samples { get; } = new List<MainMenuEntry>();

        /// <summary>
        /// Must run before Samples is read; callers can call it more than once.
        /// </summary>
        public static void Initialize()
        {
            // Any entry at all makes this a no-op, which keeps repeat calls from adding
            // duplicates; it also means entries added to Samples by other code before this call
            // stop the whole catalog from being built.
            if (Samples.Count > 0)
                return;

            // The page comes inside its own navigation page type and is pushed modally, so it
            // keeps its own stack apart from the detail.
            Modal("Movies Main Page", "\ue02c", () => new MoviesNavigationPage(new MoviesMainPage()));
            InNavigation("Featured Movies Page", "\ue838", () => new FeaturedMoviesPage());
            Modal(Resx.AppResources.PageTitleEcommerceMain, "\ue8cc", () => new EcommerceNavigationPage(new EcommerceMainPage()));
            // Builds a whole EcommerceMainViewModel on each open only to take the first product of
            // its first category; this throws if that sample data has no category or the first has
            // no content.
            Pushed("Product Detail Page", "\ue54e", () => new ProductDetailPage(new EcommerceMainViewModel().Categories[0].Content[0]));
            InNavigation(Resx.AppResources.PageTitleProductsGrid, "\ue8f0", () => new ProductsGridPage());
            InNavigation(Resx.AppResources.PageTitleProductsGridVariant, "\ue8f1", () => new ProductsGridVariantPage());
            InNavigation(Resx.AppResources.PageTitleProductOrder, "\ue85d", () => new ProductOrderPage());
            InNavigation(Resx.AppResources.PageTitleCheckout, "\ue8a1", () => new CheckoutPage());
            InNavigation(Resx.AppResources.PageTitleShippingDetail, "\ue558", () => new ShippingDetailPage());
            InNavigation(Resx.AppResources.PageTitleChatMessagesList, "\ue0b7", () => new ChatMessagesListPage());
            InNavigation(Resx.AppResources.PageTitleChatTimeline, "\ue922", () => new ChatTimelinePage());
            InNavigation(Resx.AppResources.PageTitleDocumentTimeline, "\ue873", () => new DocumentTimelinePage());
            // The message is set at creation, so each opening shows the same text.
            Popup("Notification Popup", "\ue7f4", () => new NotificationPopup { Message = "Your changes have been saved." });
            InNavigation(Resx.AppResources.PageTitleTabControlAndroidSample, "\ue8d8", () => new TabControlAndroidSamplePage());
            InNavigation(Resx.AppResources.PageTitleTabControlBottomPlacementSample, "\ue8d8", () => new TabControlBottomPlacementSamplePage());
            InNavigation(Resx.AppResources.PageTitleTabControliOSSample, "\ue8d8", () => new TabControliOSSamplePage());
            InNavigation(Resx.AppResources.PageTitleTabControlCustomSample, "\ue8d8", () => new TabControlCustomSamplePage());
            InNavigation(Resx.AppResources.PageTitleTab, "\ue8d8", () => new TabPage());
            // Modal entries take over the screen until the page closes itself; the side menu has
            // already been closed by Add.
            Modal("Tabbed Login Page", "\ue7fd", () => new TabbedLoginPage());
            Modal("Full Background Login Page", "\ue7fd", () => new FullBackgroundLoginPage());
            Modal("Full Background Signup Page", "\ue7fd", () => new FullBackgroundSignupPage());
            Modal(Resx.AppResources.PageTitleSimpleSignUp, "\ue7fd", () => new SimpleSignUpPage());
            Modal(Resx.AppResources.PageTitlePasswordRecovery, "\ue897", () => new PasswordRecoveryPage());
            InNavigation(Resx.AppResources.PageTitleEmployeeForm, "\ue873", () => new EmployeeFormPage());
            InNavigation(Resx.AppResources.PageTitleOrganizationForm, "\ue873", () => new OrganizationFormPage());
            InNavigation(Resx.AppResources.PageTitleSettings, "\ue8b8", () => new SettingsPage());
            InNavigation(Resx.AppResources.PageTitleCustomSettings, "\ue429", () => new CustomSettingsPage());
            InNavigation(Resx.AppResources.PageTitleProfile, "\ue7fd", () => new ProfilePage());
            InNavigation(Resx.AppResources.PageTitleAbout, "\ue88e", () => new GenericAboutPage());
            InNavigation("Rich About Page", "\ue88f", () => new RichAboutPage());
            InNavigation("Theme Overview Page", "\ue40a", () => new ThemeOverviewPage());
            Popup("Simple Dialog", "\ue0c9", () => new SimpleDialog());
            Popup("Simple Dialog No Title", "\ue0ca", () => new SimpleDialogNoTitle());
            Popup("Simple Dialog No Title Inverse", "\ue0cb", () => new SimpleDialogNoTitleInverse());
            Popup("Irregular Dialog", "\ue838", () => new IrregularDialog());
            Popup("Custom Action Sheet", "\ue5d4", () => new CustomActionSheet());
            InNavigation(Resx.AppResources.PageTitleArticlesList, "\ue8ef", () => new ArticlesListPage());
            InNavigation(Resx.AppResources.PageTitleArticlesListVariant, "\ue8f0", () => new ArticlesListVariantPage());
            InNavigation(Resx.AppResources.PageTitleArticlesFeed, "\ue0e5", () => new ArticlesFeedPage());
            InNavigation(Resx.AppResources.PageTitleArticlesClassicView, "\ue8f2", () => new ArticlesClassicViewPage());
            InNavigation(Resx.AppResources.PageTitleArticlesColumns, "\ue8ec", () => new ArticlesColumnsPage());
            InNavigation(Resx.AppResources.PageTitleArticlesBrowser, "\ue8f1", () => new ArticlesBrowserPage());
            InNavigation(Resx.AppResources.PageTitleCurvedHeaderArticle, "\ue873", () => new CurvedHeaderArticlePage());
            InNavigation(Resx.AppResources.PageTitleParallaxHeaderArticle, "\ue3f4", () => new ParallaxHeaderArticlePage());
            InNavigation(Resx.AppResources.PageTitleDashboardCards, "\ue871", () => new DashboardCardsPage());
            InNavigation(Resx.AppResources.PageTitleDashboardMultipleTiles, "\ue8f0", () => new DashboardMultipleTilesPage());
            InNavigation(Resx.AppResources.PageTitleFlatDashboard, "\ue871", () => new FlatDashboardPage());
            InNavigation(Resx.AppResources.PageTitleIconsDashboard, "\ue871", () => new IconsDashboardPage());
            InNavigation(Resx.AppResources.PageTitleImagesDashboard, "\ue871", () => new ImagesDashboardPage());
            // Like the movies entry, it brings its own navigation page type and is pushed modally.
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
            // Wrapped in a plain NavigationPage before the modal push, so the welcome page can
            // push further pages inside the modal.
            Modal(Resx.AppResources.PageTitleWelcome, "\ue88e", () => new NavigationPage(new WelcomePage()));
            InNavigation(Resx.AppResources.PageTitleWelcomeStarter, "\ue88e", () => new WelcomeStarterPage());
            // Pushed rather than made root, so going back returns to the detail page that was
            // showing.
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
                // Pushes onto the detail's own stack only when the main page is a MasterDetailPage
                // whose detail is a NavigationPage; create runs in just one of the two branches,
                // so one page is built either way.
                if (Application.Current.MainPage is MasterDetailPage shell && shell.Detail is NavigationPage detail)
                    return detail.PushAsync(create());
                // If there is no such detail, for example when the main page is not a
                // MasterDetailPage, it falls back to what InNavigation does.
                openAsRoot(new NavigationPage(create()));
                return Task.CompletedTask;
            });

        /// <summary>
        /// A dialog shown over the current page.
        /// </summary>
        static void Popup(string name, string icon, Func<PopupPage> create) =>
            Add(name, icon, (nav, openAsRoot) => PopupNavigation.Instance.PushAsync(create()));

        /// <summary>
        /// Choosing a sample closes the side menu, whichever way the sample opens.
        /// </summary>
        static void Add(string name, string icon, Func<INavigation, Action<Page>, Task> open) =>
            Samples.Add(new MainMenuEntry
            {
                Name = name,
                Icon = icon,
                Open = (nav, openAsRoot) =>
                {
                    // When the main page is anything other than a MasterDetailPage, nothing is
                    // closed and the sample simply opens.
                    if (Application.Current.MainPage is MasterDetailPage shell)
                        shell.IsPresented = false;
                    // Returns the task of the chosen way, so a caller awaiting Open waits for a
                    // modal or popup push, while root replacement completes at once.
                    return open(nav, openAsRoot);
                }
            });
    }
}
