namespace AppName.Resx
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   Strongly-typed access to the strings in AppResources.resx. App registers an instance as
    ///   "DefaultStringResources", which is where the Translate extension finds the string table.
    /// </summary>
    public class AppResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        public AppResources()
        {
        }

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AppName.Resx.AppResources", typeof(AppResources).Assembly));

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AgendaTitle => ResourceManager.GetString("AgendaTitle", resourceCulture);
        public static string BannerBodyEnjoyItNow => ResourceManager.GetString("BannerBodyEnjoyItNow", resourceCulture);
        public static string BannerTitle25DiscOff => ResourceManager.GetString("BannerTitle25DiscOff", resourceCulture);
        public static string ButtonAddComment => ResourceManager.GetString("ButtonAddComment", resourceCulture);
        public static string ButtonDelete => ResourceManager.GetString("ButtonDelete", resourceCulture);
        public static string ButtonDeleteAccount => ResourceManager.GetString("ButtonDeleteAccount", resourceCulture);
        public static string ButtonMore => ResourceManager.GetString("ButtonMore", resourceCulture);
        public static string CompletedTasks => ResourceManager.GetString("CompletedTasks", resourceCulture);
        public static string ConfirmOrder => ResourceManager.GetString("ConfirmOrder", resourceCulture);
        public static string EntryCellPlaceholderPhoneNumber => ResourceManager.GetString("EntryCellPlaceholderPhoneNumber", resourceCulture);
        public static string EntryCellSampleEmail => ResourceManager.GetString("EntryCellSampleEmail", resourceCulture);
        public static string ErrorPleaseEnterValidEmail => ResourceManager.GetString("ErrorPleaseEnterValidEmail", resourceCulture);
        public static string ErrorPleaseEnterValidMobile => ResourceManager.GetString("ErrorPleaseEnterValidMobile", resourceCulture);
        public static string ImageCellDetailDaysLoggedIn => ResourceManager.GetString("ImageCellDetailDaysLoggedIn", resourceCulture);
        public static string LabelClearImageCache => ResourceManager.GetString("LabelClearImageCache", resourceCulture);
        public static string LabelDisplayGlobalIssues => ResourceManager.GetString("LabelDisplayGlobalIssues", resourceCulture);
        public static string LabelForgotYourPassword => ResourceManager.GetString("LabelForgotYourPassword", resourceCulture);
        public static string LabelForgotYourPasswordExplained => ResourceManager.GetString("LabelForgotYourPasswordExplained", resourceCulture);
        public static string LabelPasswordsDoNotMatch => ResourceManager.GetString("LabelPasswordsDoNotMatch", resourceCulture);
        public static string LabelRepeatPassword => ResourceManager.GetString("LabelRepeatPassword", resourceCulture);
        public static string LabelTakeYourAppToNextLevel => ResourceManager.GetString("LabelTakeYourAppToNextLevel", resourceCulture);
        public static string LabelThereIsNothingHere => ResourceManager.GetString("LabelThereIsNothingHere", resourceCulture);
        public static string LabelUseCredentialsToLogin => ResourceManager.GetString("LabelUseCredentialsToLogin", resourceCulture);
        public static string LabelWelcomeToGrialStarter => ResourceManager.GetString("LabelWelcomeToGrialStarter", resourceCulture);
        public static string LabelWelcomeToGrialStarterDescription => ResourceManager.GetString("LabelWelcomeToGrialStarterDescription", resourceCulture);
        public static string PageTitleAbout => ResourceManager.GetString("PageTitleAbout", resourceCulture);
        public static string PageTitleArticlesBrowser => ResourceManager.GetString("PageTitleArticlesBrowser", resourceCulture);
        public static string PageTitleArticlesClassicView => ResourceManager.GetString("PageTitleArticlesClassicView", resourceCulture);
        public static string PageTitleArticlesColumns => ResourceManager.GetString("PageTitleArticlesColumns", resourceCulture);
        public static string PageTitleArticlesFeed => ResourceManager.GetString("PageTitleArticlesFeed", resourceCulture);
        public static string PageTitleArticlesList => ResourceManager.GetString("PageTitleArticlesList", resourceCulture);
        public static string PageTitleArticlesListVariant => ResourceManager.GetString("PageTitleArticlesListVariant", resourceCulture);
        public static string PageTitleChatMessagesList => ResourceManager.GetString("PageTitleChatMessagesList", resourceCulture);
        public static string PageTitleChatTimeline => ResourceManager.GetString("PageTitleChatTimeline", resourceCulture);
        public static string PageTitleCheckout => ResourceManager.GetString("PageTitleCheckout", resourceCulture);
        public static string PageTitleCurvedHeaderArticle => ResourceManager.GetString("PageTitleCurvedHeaderArticle", resourceCulture);
        public static string PageTitleCustomSettings => ResourceManager.GetString("PageTitleCustomSettings", resourceCulture);
        public static string PageTitleDashboardCards => ResourceManager.GetString("PageTitleDashboardCards", resourceCulture);
        public static string PageTitleDashboardMultipleTiles => ResourceManager.GetString("PageTitleDashboardMultipleTiles", resourceCulture);
        public static string PageTitleDocumentTimeline => ResourceManager.GetString("PageTitleDocumentTimeline", resourceCulture);
        public static string PageTitleEcommerceMain => ResourceManager.GetString("PageTitleEcommerceMain", resourceCulture);
        public static string PageTitleEmployeeForm => ResourceManager.GetString("PageTitleEmployeeForm", resourceCulture);
        public static string PageTitleEmptyState => ResourceManager.GetString("PageTitleEmptyState", resourceCulture);
        public static string PageTitleFlatDashboard => ResourceManager.GetString("PageTitleFlatDashboard", resourceCulture);
        public static string PageTitleIconsDashboard => ResourceManager.GetString("PageTitleIconsDashboard", resourceCulture);
        public static string PageTitleImagesDashboard => ResourceManager.GetString("PageTitleImagesDashboard", resourceCulture);
        public static string PageTitleLogin => ResourceManager.GetString("PageTitleLogin", resourceCulture);
        public static string PageTitleMainMenu => ResourceManager.GetString("PageTitleMainMenu", resourceCulture);
        public static string PageTitleNavigationCardsList => ResourceManager.GetString("PageTitleNavigationCardsList", resourceCulture);
        public static string PageTitleNavigationFlatList => ResourceManager.GetString("PageTitleNavigationFlatList", resourceCulture);
        public static string PageTitleNavigationListWithIcons => ResourceManager.GetString("PageTitleNavigationListWithIcons", resourceCulture);
        public static string PageTitleNavigationListWithImages => ResourceManager.GetString("PageTitleNavigationListWithImages", resourceCulture);
        public static string PageTitleOrganizationForm => ResourceManager.GetString("PageTitleOrganizationForm", resourceCulture);
        public static string PageTitleParallaxHeaderArticle => ResourceManager.GetString("PageTitleParallaxHeaderArticle", resourceCulture);
        public static string PageTitlePasswordRecovery => ResourceManager.GetString("PageTitlePasswordRecovery", resourceCulture);
        public static string PageTitleProductOrder => ResourceManager.GetString("PageTitleProductOrder", resourceCulture);
        public static string PageTitleProductsGrid => ResourceManager.GetString("PageTitleProductsGrid", resourceCulture);
        public static string PageTitleProductsGridVariant => ResourceManager.GetString("PageTitleProductsGridVariant", resourceCulture);
        public static string PageTitleProfile => ResourceManager.GetString("PageTitleProfile", resourceCulture);
        public static string PageTitleSettings => ResourceManager.GetString("PageTitleSettings", resourceCulture);
        public static string PageTitleShippingDetail => ResourceManager.GetString("PageTitleShippingDetail", resourceCulture);
        public static string PageTitleSimpleSignUp => ResourceManager.GetString("PageTitleSimpleSignUp", resourceCulture);
        public static string PageTitleTab => ResourceManager.GetString("PageTitleTab", resourceCulture);
        public static string PageTitleTabControlAndroidSample => ResourceManager.GetString("PageTitleTabControlAndroidSample", resourceCulture);
        public static string PageTitleTabControlBottomPlacementSample => ResourceManager.GetString("PageTitleTabControlBottomPlacementSample", resourceCulture);
        public static string PageTitleTabControlCustomSample => ResourceManager.GetString("PageTitleTabControlCustomSample", resourceCulture);
        public static string PageTitleTabControliOSSample => ResourceManager.GetString("PageTitleTabControliOSSample", resourceCulture);
        public static string PageTitleTaskBrowser => ResourceManager.GetString("PageTitleTaskBrowser", resourceCulture);
        public static string PageTitleTaskOverview => ResourceManager.GetString("PageTitleTaskOverview", resourceCulture);
        public static string PageTitleWelcome => ResourceManager.GetString("PageTitleWelcome", resourceCulture);
        public static string PageTitleWelcomeStarter => ResourceManager.GetString("PageTitleWelcomeStarter", resourceCulture);
        public static string PaymentMethod => ResourceManager.GetString("PaymentMethod", resourceCulture);
        public static string RichAboutPageDescriptionString => ResourceManager.GetString("RichAboutPageDescriptionString", resourceCulture);
        public static string RichAboutPageMission2String => ResourceManager.GetString("RichAboutPageMission2String", resourceCulture);
        public static string RichAboutPageMissionString => ResourceManager.GetString("RichAboutPageMissionString", resourceCulture);
        public static string SeeLessComments => ResourceManager.GetString("SeeLessComments", resourceCulture);
        public static string SeeMoreComments => ResourceManager.GetString("SeeMoreComments", resourceCulture);
        public static string ShippingAddress => ResourceManager.GetString("ShippingAddress", resourceCulture);
        public static string StringAboutUs => ResourceManager.GetString("StringAboutUs", resourceCulture);
        public static string StringAddress => ResourceManager.GetString("StringAddress", resourceCulture);
        public static string StringAddress1 => ResourceManager.GetString("StringAddress1", resourceCulture);
        public static string StringAddress2 => ResourceManager.GetString("StringAddress2", resourceCulture);
        public static string StringAll => ResourceManager.GetString("StringAll", resourceCulture);
        public static string StringButtonTapped => ResourceManager.GetString("StringButtonTapped", resourceCulture);
        public static string StringBuy => ResourceManager.GetString("StringBuy", resourceCulture);
        public static string StringCVC => ResourceManager.GetString("StringCVC", resourceCulture);
        public static string StringCardNumber => ResourceManager.GetString("StringCardNumber", resourceCulture);
        public static string StringCity => ResourceManager.GetString("StringCity", resourceCulture);
        public static string StringClosed => ResourceManager.GetString("StringClosed", resourceCulture);
        public static string StringColon => ResourceManager.GetString("StringColon", resourceCulture);
        public static string StringCompare => ResourceManager.GetString("StringCompare", resourceCulture);
        public static string StringConnectYourAccount => ResourceManager.GetString("StringConnectYourAccount", resourceCulture);
        public static string StringCountry => ResourceManager.GetString("StringCountry", resourceCulture);
        public static string StringDanaMorel => ResourceManager.GetString("StringDanaMorel", resourceCulture);
        public static string StringDetails => ResourceManager.GetString("StringDetails", resourceCulture);
        public static string StringDone => ResourceManager.GetString("StringDone", resourceCulture);
        public static string StringEdit => ResourceManager.GetString("StringEdit", resourceCulture);
        public static string StringEmail => ResourceManager.GetString("StringEmail", resourceCulture);
        public static string StringExpirationDate => ResourceManager.GetString("StringExpirationDate", resourceCulture);
        public static string StringExplore => ResourceManager.GetString("StringExplore", resourceCulture);
        public static string StringFacebook => ResourceManager.GetString("StringFacebook", resourceCulture);
        public static string StringFinish => ResourceManager.GetString("StringFinish", resourceCulture);
        public static string StringGrial => ResourceManager.GetString("StringGrial", resourceCulture);
        public static string StringHelloDana => ResourceManager.GetString("StringHelloDana", resourceCulture);
        public static string StringInTransit => ResourceManager.GetString("StringInTransit", resourceCulture);
        public static string StringJordanLee => ResourceManager.GetString("StringJordanLee", resourceCulture);
        public static string StringLastName => ResourceManager.GetString("StringLastName", resourceCulture);
        public static string StringLinkedin => ResourceManager.GetString("StringLinkedin", resourceCulture);
        public static string StringLogin => ResourceManager.GetString("StringLogin", resourceCulture);
        public static string StringMobile => ResourceManager.GetString("StringMobile", resourceCulture);
        public static string StringName => ResourceManager.GetString("StringName", resourceCulture);
        public static string StringNew => ResourceManager.GetString("StringNew", resourceCulture);
        public static string StringNext => ResourceManager.GetString("StringNext", resourceCulture);
        public static string StringNoPendingTasksToday => ResourceManager.GetString("StringNoPendingTasksToday", resourceCulture);
        public static string StringNotes => ResourceManager.GetString("StringNotes", resourceCulture);
        public static string StringOK => ResourceManager.GetString("StringOK", resourceCulture);
        public static string StringOurMission => ResourceManager.GetString("StringOurMission", resourceCulture);
        public static string StringOurTeam => ResourceManager.GetString("StringOurTeam", resourceCulture);
        public static string StringPassword => ResourceManager.GetString("StringPassword", resourceCulture);
        public static string StringProjects => ResourceManager.GetString("StringProjects", resourceCulture);
        public static string StringReadyMadeUIsForXamarin => ResourceManager.GetString("StringReadyMadeUIsForXamarin", resourceCulture);
        public static string StringRelatedNews => ResourceManager.GetString("StringRelatedNews", resourceCulture);
        public static string StringRetry => ResourceManager.GetString("StringRetry", resourceCulture);
        public static string StringSave => ResourceManager.GetString("StringSave", resourceCulture);
        public static string StringSaveChanges => ResourceManager.GetString("StringSaveChanges", resourceCulture);
        public static string StringSend => ResourceManager.GetString("StringSend", resourceCulture);
        public static string StringShare => ResourceManager.GetString("StringShare", resourceCulture);
        public static string StringSignUp => ResourceManager.GetString("StringSignUp", resourceCulture);
        public static string StringSkip => ResourceManager.GetString("StringSkip", resourceCulture);
        public static string StringState => ResourceManager.GetString("StringState", resourceCulture);
        public static string StringTotal => ResourceManager.GetString("StringTotal", resourceCulture);
        public static string StringTwitter => ResourceManager.GetString("StringTwitter", resourceCulture);
        public static string StringUIKIT => ResourceManager.GetString("StringUIKIT", resourceCulture);
        public static string StringUsername => ResourceManager.GetString("StringUsername", resourceCulture);
        public static string StringWelcomeToGrial => ResourceManager.GetString("StringWelcomeToGrial", resourceCulture);
        public static string StringWorkspaces => ResourceManager.GetString("StringWorkspaces", resourceCulture);
        public static string StringYourAccount => ResourceManager.GetString("StringYourAccount", resourceCulture);
        public static string StringZipCode => ResourceManager.GetString("StringZipCode", resourceCulture);
        public static string TabItemTextFriends => ResourceManager.GetString("TabItemTextFriends", resourceCulture);
        public static string TakeWalkThrough => ResourceManager.GetString("TakeWalkThrough", resourceCulture);
        public static string WalkthroughHeaderLearn => ResourceManager.GetString("WalkthroughHeaderLearn", resourceCulture);
        public static string WalkthroughHeaderSaveTime => ResourceManager.GetString("WalkthroughHeaderSaveTime", resourceCulture);
        public static string WalkthroughHeaderWelcome => ResourceManager.GetString("WalkthroughHeaderWelcome", resourceCulture);
        public static string WalkthroughTextLearn => ResourceManager.GetString("WalkthroughTextLearn", resourceCulture);
        public static string WalkthroughTextSaveTime => ResourceManager.GetString("WalkthroughTextSaveTime", resourceCulture);
        public static string WalkthroughTextWelcome => ResourceManager.GetString("WalkthroughTextWelcome", resourceCulture);
    }
}
