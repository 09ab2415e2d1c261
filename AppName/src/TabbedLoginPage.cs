/*
 * Builds a login screen in code, with a header, a tab control holding a login tab and a signup
 * tab, and a close label that dismisses the page. Layout styles are looked up through
 * GetStaticResource, so the tab resource dictionary is loaded before any of them are requested.
 */
#pragma warning disable RCS1213, IDE1006
namespace AppName
{
    using System;
    using System.Reflection;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using AppName;
    using AppName.Core;
    using global::FFImageLoading;
    using global::FFImageLoading.Transformations;
    using global::FFImageLoading.Forms;

    public partial class TabbedLoginPage : global::Xamarin.Forms.ContentPage
    {
        public TabbedLoginPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the close label is tapped and pops this page off the modal stack.
        /// </summary>
        private async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;
            resources.SetAndLoadSource(
                new Uri("/Styles/TabControl/SimpleTabResources.xaml;assembly=AppName", UriKind.RelativeOrAbsolute),
                "Styles/TabControl/SimpleTabResources.xaml",
                typeof(TabbedLoginPage).GetTypeInfo().Assembly,
                null);
            NavigationPage.SetHasNavigationBar(this, false);
            Style = (Style)GetStaticResource("MainMenuOrModalBackgroundStyle");

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(145) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header
            var headerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 0, 10),
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var headerIconLabel = new Label { Margin = new Thickness(20, 0) };
            Grid.SetRow(headerIconLabel, 0);
            Grid.SetRowSpan(headerIconLabel, 3);
            headerIconLabel.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            headerIconLabel.FontSize = 74;
            headerIconLabel.Text = "\uE999";
            headerIconLabel.Style = (Style)GetStaticResource("FontIcon");
            headerIconLabel.HorizontalOptions = LayoutOptions.Start;
            headerIconLabel.VerticalTextAlignment = TextAlignment.Center;
            headerGrid.Children.Add(headerIconLabel);

            var welcomeLabel = new Label();
            Grid.SetRow(welcomeLabel, 1);
            Grid.SetColumn(welcomeLabel, 1);
            welcomeLabel.SetBinding(Label.TextProperty, Translate("StringWelcomeToGrial"));
            welcomeLabel.FontSize = 22;
            welcomeLabel.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            welcomeLabel.Style = (Style)GetStaticResource("LabelBoldStyle");
            welcomeLabel.VerticalOptions = LayoutOptions.End;
            welcomeLabel.HorizontalOptions = LayoutOptions.Start;
            headerGrid.Children.Add(welcomeLabel);

            var welcomeBackLabel = new Label();
            Grid.SetRow(welcomeBackLabel, 2);
            Grid.SetColumn(welcomeBackLabel, 1);
            welcomeBackLabel.Text = "Welcome back";
            welcomeBackLabel.FontSize = 16;
            welcomeBackLabel.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            welcomeBackLabel.VerticalOptions = LayoutOptions.Start;
            welcomeBackLabel.HorizontalOptions = LayoutOptions.Start;
            headerGrid.Children.Add(welcomeBackLabel);

            rootGrid.Children.Add(headerGrid);

            // Tabs wrapper
            var wrapperGrid = new Grid();
            Grid.SetRow(wrapperGrid, 1);
            wrapperGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "MainWrapperBackgroundColor");
            wrapperGrid.SetValue(global::AppName.Core.Effects.ApplyIOSSafeAreaAsPaddingProperty, global::AppName.Core.IOSSafeArea.All);

            var tabControl = new TabControl();
            tabControl.Style = (Style)GetStaticResource("SimpleTabStyle");
            tabControl.SetValue(TabControl.TabStripPlacementProperty, TabStripPlacement.Top);
            tabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "BasePageColor");
            tabControl.SetDynamicResource(TabControl.TabContentBackgroundColorProperty, "MainWrapperBackgroundColor");

            // Login tab
            var loginTab = new TabItem();
            loginTab.SetValue(TabItem.IconTextProperty, "\uE92F");
            loginTab.SetValue(TabItem.TextProperty, "Login");

            var loginGrid = new Grid { Padding = new Thickness(20) };
            loginGrid.Style = (Style)GetStaticResource("ResponsiveLandscapeMarginStyle");
            loginGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            loginGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var loginFields = new StackLayout { VerticalOptions = LayoutOptions.Center, Spacing = 20 };
            Grid.SetRow(loginFields, 0);

            var loginEmailRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 14 };
            loginEmailRow.Children.Add(CreateFieldIcon("\uE9AA"));
            var loginEmailEntry = new Entry { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            loginEmailEntry.SetBinding(Entry.PlaceholderProperty, Translate("StringEmail"));
            loginEmailRow.Children.Add(loginEmailEntry);
            loginFields.Children.Add(loginEmailRow);

            var loginPasswordRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 14 };
            loginPasswordRow.Children.Add(CreateFieldIcon("\uE98D"));
            var loginPasswordEntry = new Entry { IsPassword = true, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            loginPasswordEntry.SetBinding(Entry.PlaceholderProperty, Translate("StringPassword"));
            loginPasswordRow.Children.Add(loginPasswordEntry);
            loginFields.Children.Add(loginPasswordRow);

            var rememberCheckbox = new Checkbox
            {
                Margin = new Thickness(0, 10, 0, 20),
                HorizontalOptions = LayoutOptions.Start
            };
            rememberCheckbox.SetValue(Checkbox.IsCheckedProperty, true);
            var rememberLabel = new Label
            {
                Margin = new Thickness(10, 0),
                Text = "Remember me?",
                VerticalOptions = LayoutOptions.Center
            };
            rememberCheckbox.SetValue(ContentView.ContentProperty, rememberLabel);
            loginFields.Children.Add(rememberCheckbox);

            loginGrid.Children.Add(loginFields);

            var loginActions = new StackLayout { Spacing = 14, VerticalOptions = LayoutOptions.End };
            Grid.SetRow(loginActions, 1);

            var loginButton = new Button { HeightRequest = 44, VerticalOptions = LayoutOptions.Center, Text = "Login" };
            loginButton.Style = (Style)GetStaticResource("PrimaryActionButtonStyle");
            loginActions.Children.Add(loginButton);

            var loginGoogleButton = new Button { VerticalOptions = LayoutOptions.Center, Text = "Login with Google" };
            loginGoogleButton.Style = (Style)GetStaticResource("GoogleButtonStyle");
            loginActions.Children.Add(loginGoogleButton);

            var separator = new BoxView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
            separator.Style = (Style)GetStaticResource("Horizontal1ptLineStyle");
            loginActions.Children.Add(separator);

            var forgotPasswordLabel = new Label
            {
                Text = "Forgot your password?",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            loginActions.Children.Add(forgotPasswordLabel);

            loginGrid.Children.Add(loginActions);

            var loginScroll = new ScrollView { Content = loginGrid };
            loginTab.SetValue(TabItem.ContentProperty, loginScroll);
            tabControl.Tabs.Add(loginTab);

            // Signup tab
            var signupTab = new TabItem();
            signupTab.SetValue(TabItem.IconTextProperty, "\uE92F");
            signupTab.SetValue(TabItem.TextProperty, "Signup");

            var signupGrid = new Grid { Padding = new Thickness(20) };
            signupGrid.Style = (Style)GetStaticResource("ResponsiveLandscapeMarginStyle");
            signupGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            signupGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var signupFields = new StackLayout { VerticalOptions = LayoutOptions.Center, Spacing = 20 };
            Grid.SetRow(signupFields, 0);

            var nameRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 14 };
            nameRow.Children.Add(CreateFieldIcon("\uE900"));
            nameRow.Children.Add(new Entry { Placeholder = "Name", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand });
            signupFields.Children.Add(nameRow);

            var signupEmailRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 14 };
            signupEmailRow.Children.Add(CreateFieldIcon("\uE9AA"));
            signupEmailRow.Children.Add(new Entry { Placeholder = "Email", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand });
            signupFields.Children.Add(signupEmailRow);

            var signupPasswordRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 14 };
            signupPasswordRow.Children.Add(CreateFieldIcon("\uE98D"));
            signupPasswordRow.Children.Add(new Entry { Placeholder = "Password", IsPassword = true, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand });
            signupFields.Children.Add(signupPasswordRow);

            var phoneRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 14 };
            phoneRow.Children.Add(CreateFieldIcon("\uE9CD"));
            phoneRow.Children.Add(new Entry { Placeholder = "+235", WidthRequest = 80, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand });
            phoneRow.Children.Add(new Entry { Placeholder = "Phone", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand });
            signupFields.Children.Add(phoneRow);

            signupGrid.Children.Add(signupFields);

            var signupActions = new StackLayout
            {
                Spacing = 15,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 30, 0, 0)
            };
            Grid.SetRow(signupActions, 1);

            var signupButton = new Button { HeightRequest = 44, VerticalOptions = LayoutOptions.Center, Text = "Sign Up" };
            signupButton.Style = (Style)GetStaticResource("PrimaryActionButtonStyle");
            signupActions.Children.Add(signupButton);

            var signupGoogleButton = new Button { HeightRequest = 44, VerticalOptions = LayoutOptions.Center, Text = "Sign in with Google" };
            signupGoogleButton.Style = (Style)GetStaticResource("GoogleButtonStyle");
            signupActions.Children.Add(signupGoogleButton);

            signupGrid.Children.Add(signupActions);

            var signupScroll = new ScrollView { Content = signupGrid };
            signupTab.SetValue(TabItem.ContentProperty, signupScroll);
            tabControl.Tabs.Add(signupTab);

            wrapperGrid.Children.Add(tabControl);
            rootGrid.Children.Add(wrapperGrid);

            // Close button
            var closeLabel = new Label();
            closeLabel.Style = (Style)GetStaticResource("IconCloseLabelStyle");
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnCloseButtonClicked;
            closeLabel.GestureRecognizers.Add(closeTap);
            rootGrid.Children.Add(closeLabel);

            Content = rootGrid;
        }

        private Label CreateFieldIcon(string icon)
        {
            var label = new Label
            {
                FontSize = 24,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = icon
            };
            label.FontFamily = (string)GetStaticResource("IconsFontFamily");
            label.SetDynamicResource(Label.TextColorProperty, "BaseTextColor");
            return label;
        }

        private static Binding Translate(string key)
        {
            // Gets the translation binding straight from the extension, passing no service
            // provider.
            return ((IMarkupExtension<Binding>)new TranslateExtension { Key = key }).ProvideValue(null);
        }

        /// <summary>
        /// Checks the page's resources before the application's; a key in neither returns null,
        /// leaving the caller's style or font unset.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
#pragma warning restore RCS1213, IDE1006
