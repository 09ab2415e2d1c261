/*
 * Builds the settings page in code: a page resource dictionary of colors, sizes and styles, then a
 * scrolling stack of section headers, rows made of an optional icon, a translated label and a
 * switch, and divider lines. Every style lookup goes through StaticResource, so each resource must
 * be added before anything that looks it up.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class CustomSettingsPage : ContentPage
    {
        /// <summary>
        /// Entries are added in dependency order; keys such as FontIcon, BaseFontSize and
        /// AccentColor are not added here and resolve from application resources.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            resources.Add("PrimaryTextColor", new Color(0.2, 0.2, 0.2, 1));
            resources.Add("PseudoTableSectionTitleBackgroundColor", Color.FromRgba(0, 0, 0, 5));
            resources.Add("PseudoTableSectionLineBackgroundColor", Color.FromRgba(0, 0, 0, 34));
            resources.Add("PseudoTableSectionTitleFontSize", 12d);
            resources.Add("PseudoTableSectionTitleHeight", 60d);
            resources.Add("PseudoTableSectionTitleLineHeight", 1d);
            resources.Add("PseudoTableSectionTextHeight", 44d);
            resources.Add("PseudoTableSectionLineHeight", 1d);

            var titleStyle = new Style(typeof(Label));
            titleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("AccentColor") });
            titleStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.End });
            titleStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = StaticResource("PseudoTableSectionTitleFontSize") });
            titleStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            titleStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            titleStyle.Setters.Add(new Setter { Property = VisualElement.TranslationYProperty, Value = -10d });
            titleStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = StaticResource("PseudoTableSectionTitleHeight") });
            resources.Add("PseudoTableSectionTitleStyle", titleStyle);

            var titleIconStyle = new Style(typeof(Label));
            titleIconStyle.BasedOn = (Style)StaticResource("FontIcon");
            titleIconStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("AccentColor") });
            titleIconStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.End });
            titleIconStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = StaticResource("BaseFontSize") });
            titleIconStyle.Setters.Add(new Setter { Property = VisualElement.TranslationYProperty, Value = -10d });
            resources.Add("PseudoTableSectionTitleIconStyle", titleIconStyle);

            var lineBaseStyle = new Style(typeof(BoxView));
            lineBaseStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = StaticResource("PseudoTableSectionLineHeight") });
            resources.Add("PseudoTableSectionLineBaseStyle", lineBaseStyle);

            var lineStyle = new Style(typeof(BoxView));
            lineStyle.BasedOn = (Style)StaticResource("PseudoTableSectionLineBaseStyle");
            lineStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StaticResource("PseudoTableSectionLineBackgroundColor") });
            resources.Add("PseudoTableSectionLineStyle", lineStyle);

            var titleLineStyle = new Style(typeof(BoxView));
            titleLineStyle.BasedOn = (Style)StaticResource("PseudoTableSectionLineBaseStyle");
            titleLineStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("AccentColor") });
            titleLineStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = StaticResource("PseudoTableSectionTitleLineHeight") });
            titleLineStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
            titleLineStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(-10, 0) });
            resources.Add("PseudoTableSectionTitleLineStyle", titleLineStyle);

            var titleBackgroundStyle = new Style(typeof(Grid));
            titleBackgroundStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StaticResource("PseudoTableSectionTitleBackgroundColor") });
            titleBackgroundStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 0) });
            resources.Add("PseudoTableSectionTitleBackgroundStyle", titleBackgroundStyle);

            var textStyle = new Style(typeof(Label));
            textStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = StaticResource("BaseFontSize") });
            textStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            textStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            textStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            textStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            textStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("BaseTextColor") });
            textStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = StaticResource("PseudoTableSectionTextHeight") });
            resources.Add("PseudoTableSectionTextStyle", textStyle);

            var switchStyle = new Style(typeof(Switch));
            switchStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            switchStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            resources.Add("PseudoTableSectionSwitchStyle", switchStyle);

            var groupStyle = new Style(typeof(StackLayout));
            groupStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 0) });
            groupStyle.Setters.Add(new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Horizontal });
            resources.Add("PseudoTableSectionGroupStyle", groupStyle);

            SetBinding(Page.TitleProperty, Translate("PageTitleCustomSettings"));
            SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");

            var stack = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 20)
            };

            stack.Children.Add(CreateSectionTitle("\uEA3D", "GENERAL"));
            stack.Children.Add(CreateGroup(null, Color.Default, "LabelDisplayGlobalIssues", false));
            stack.Children.Add(CreateLine());
            stack.Children.Add(CreateGroup(null, Color.Default, "LabelClearImageCache", false));
            stack.Children.Add(CreateLine());

            stack.Children.Add(CreateSectionTitle("\uEA23", "SOCIAL NETWORKS"));
            stack.Children.Add(CreateGroup("\uE9A0", Color.FromRgb(0, 172, 237), "StringTwitter", true));
            stack.Children.Add(CreateLine());
            stack.Children.Add(CreateGroup("\uE995", Color.FromRgb(73, 102, 159), "StringFacebook", false));
            stack.Children.Add(CreateLine());
            stack.Children.Add(CreateGroup("\uE99C", Color.FromRgb(73, 102, 159), "StringLinkedin", false));

            Content = new ScrollView { Content = stack };
        }

        private View CreateSectionTitle(string icon, string text)
        {
            // The Auto column sizes to the icon and the star column takes the remaining width for
            // the title.
            var grid = new Grid { Style = (Style)StaticResource("PseudoTableSectionTitleBackgroundStyle") };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var iconLabel = new Label
            {
                Text = icon,
                Style = (Style)StaticResource("PseudoTableSectionTitleIconStyle")
            };
            Grid.SetColumn(iconLabel, 0);
            grid.Children.Add(iconLabel);

            var titleLabel = new Label
            {
                Style = (Style)StaticResource("PseudoTableSectionTitleStyle"),
                Text = text
            };
            Grid.SetColumn(titleLabel, 1);
            grid.Children.Add(titleLabel);

            // The line spans both columns and sits at the bottom; its -10 horizontal margin
            // cancels the grid's 10 padding so it reaches both edges.
            var line = new BoxView { Style = (Style)StaticResource("PseudoTableSectionTitleLineStyle") };
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 2);
            grid.Children.Add(line);

            return grid;
        }

        private View CreateGroup(string icon, Color iconColor, string textKey, bool isToggled)
        {
            var group = new StackLayout { Style = (Style)StaticResource("PseudoTableSectionGroupStyle") };

            // With a null icon the row starts directly with its text.
            if (icon != null)
            {
                var iconLabel = new Label
                {
                    Text = icon,
                    TextColor = iconColor,
                    Margin = new Thickness(0, 0, 8, 3),
                    Style = (Style)StaticResource("PseudoTableSectionTitleIconStyle")
                };
                group.Children.Add(iconLabel);
            }

            // This local VerticalOptions value outranks the style's FillAndExpand setter.
            var textLabel = new Label { VerticalOptions = LayoutOptions.Center };
            textLabel.SetBinding(Label.TextProperty, Translate(textKey));
            textLabel.Style = (Style)StaticResource("PseudoTableSectionTextStyle");
            group.Children.Add(textLabel);

            // The text label expands, which pushes the switch to the row's end.
            var toggle = new Switch { Style = (Style)StaticResource("PseudoTableSectionSwitchStyle") };
            if (isToggled)
            {
                toggle.IsToggled = true;
            }
            group.Children.Add(toggle);

            return group;
        }

        private View CreateLine()
        {
            return new BoxView { Style = (Style)StaticResource("PseudoTableSectionLineStyle") };
        }

        /// <summary>
        /// Page resources win over application resources; null if neither has the key.
        /// </summary>
        private object StaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private static BindingBase Translate(string key)
        {
            // ProvideValue gets no service provider.
            return ((IMarkupExtension<Binding>)new TranslateExtension { Key = key }).ProvideValue(null);
        }
    }
}
