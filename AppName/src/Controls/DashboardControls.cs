/*
 * Tiles and small controls for the dashboards, built in code with bindings to a navigation item's
 * properties, plus a line chart and an avatar that hold values for their renderers.
 * DashboardItemTemplate layers a colour box, an image and an icon with a name in one grid cell and
 * shows or hides the layers from its options; every option change reruns Update, which reads all
 * the options at once. The notification and card tiles have no options and fix their look in the
 * constructor.
 */
using System.Collections;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A dashboard tile of a navigation item: its icon and name over the item's colour, its image
    /// or nothing, the icon on a circle of the item's colour when asked.
    /// </summary>
    public class DashboardItemTemplate : ContentView
    {
        /// <summary>
        /// Every option is made by Option, whose change callback runs Update on the tile, so
        /// setting them in any order leaves the same result.
        /// </summary>
        public static readonly BindableProperty ShowBackgroundImageProperty = Option(nameof(ShowBackgroundImage), false);
        public static readonly BindableProperty ShowBackgroundColorProperty = Option(nameof(ShowBackgroundColor), false);
        public static readonly BindableProperty ShowiconColoredCircleBackgroundProperty = Option(nameof(ShowiconColoredCircleBackground), false);
        public static readonly BindableProperty TextColorProperty = Option(nameof(TextColor), Color.Default);

        /// <summary>
        /// The parts are fields so Update can reach them after the constructor.
        /// </summary>
        readonly BoxView background = new BoxView();
        readonly CachedImage image = new CachedImage { Aspect = Aspect.AspectFill };
        /// <summary>
        /// A CornerRadius of 28, half the 56 width and height, makes the box a circle behind the
        /// icon.
        /// </summary>
        readonly BoxView circle = new BoxView { WidthRequest = 56, HeightRequest = 56, CornerRadius = 28, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        readonly Label icon = new Label { FontSize = 28, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        readonly Label name = new Label { FontSize = 14, HorizontalTextAlignment = TextAlignment.Center };

        public DashboardItemTemplate()
        {
            // The paths resolve against the binding context the tile inherits, expected to be a
            // NavigationItem; the circle and the background box share its BackgroundColor.
            background.SetBinding(BackgroundColorProperty, nameof(NavigationItem.BackgroundColor));
            image.SetBinding(Image.SourceProperty, nameof(NavigationItem.BackgroundImage));
            circle.SetBinding(BackgroundColorProperty, nameof(NavigationItem.BackgroundColor));
            icon.SetBinding(Label.TextProperty, nameof(NavigationItem.Icon));
            icon.SetDynamicResource(StyleProperty, "FontIcon");
            name.SetBinding(Label.TextProperty, nameof(NavigationItem.Name));
            // The grid has no rows or columns, so all three children share one cell and overlay,
            // later ones on top: colour, then image, then icon and name.
            Content = new Grid
            {
                HeightRequest = 120,
                Children =
                {
                    background,
                    image,
                    new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { new Grid { Children = { circle, icon } }, name } }
                }
            };
            // Bindable properties do not raise their change callback for the default value, so
            // without this call all three layers would stay visible though every option starts
            // false.
            Update();
        }

        public bool ShowBackgroundImage { get => (bool)GetValue(ShowBackgroundImageProperty); set => SetValue(ShowBackgroundImageProperty, value); }
        public bool ShowBackgroundColor { get => (bool)GetValue(ShowBackgroundColorProperty); set => SetValue(ShowBackgroundColorProperty, value); }
        public bool ShowiconColoredCircleBackground { get => (bool)GetValue(ShowiconColoredCircleBackgroundProperty); set => SetValue(ShowiconColoredCircleBackgroundProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        /// <summary>
        /// Generic over the value type so the bool and Color options share one helper; the callback
        /// casts to DashboardItemTemplate, which the variant tile also is.
        /// </summary>
        static BindableProperty Option<T>(string name, T defaultValue) =>
            BindableProperty.Create(name, typeof(T), typeof(DashboardItemTemplate), defaultValue, propertyChanged: (b, o, n) => ((DashboardItemTemplate)b).Update());

        void Update()
        {
            background.IsVisible = ShowBackgroundColor;
            image.IsVisible = ShowBackgroundImage;
            circle.IsVisible = ShowiconColoredCircleBackground;
            // With the circle shown the icon is white against the item's colour; otherwise it
            // takes TextColor like the name. Example: the circle option true and TextColor black
            // give a white icon and a black name.
            icon.TextColor = ShowiconColoredCircleBackground ? Color.White : TextColor;
            name.TextColor = TextColor;
        }
    }

    // The tile of the multiple tiles dashboard; it shows as DashboardItemTemplate does.
    public class DashboardVariantItemTemplate : DashboardItemTemplate
    {
    }

    /// <summary>
    /// A tile telling an app's notification: the app's icon and name, and the message.
    /// </summary>
    public class DashboardAppNotificationItemTemplate : ContentView
    {
        public DashboardAppNotificationItemTemplate()
        {
            // Icon, app name and message are stacked in white, the icon in the FontIcon style and
            // the message from the item's Description.
            var icon = new Label { FontSize = 24, TextColor = Color.White };
            icon.SetDynamicResource(StyleProperty, "FontIcon");
            icon.SetBinding(Label.TextProperty, nameof(NavigationItem.Icon));
            var name = new Label { FontSize = 12, TextColor = Color.White, FontAttributes = FontAttributes.Bold };
            name.SetBinding(Label.TextProperty, nameof(NavigationItem.Name));
            var message = new Label { FontSize = 14, TextColor = Color.White };
            message.SetBinding(Label.TextProperty, nameof(NavigationItem.Description));
            // The whole tile takes the item's BackgroundColor, which the white texts are set on.
            this.SetBinding(BackgroundColorProperty, nameof(NavigationItem.BackgroundColor));
            Padding = 12;
            Content = new StackLayout { Children = { icon, name, message } };
        }
    }

    /// <summary>
    /// A dashboard card: the item's image with its icon, name and description below.
    /// </summary>
    public class DashboardCardItemTemplate : ContentView
    {
        public DashboardCardItemTemplate()
        {
            // The image is fixed at 150 high and fills it, cropping as AspectFill does; the texts
            // sit under it with 14 of side padding.
            var image = new CachedImage { Aspect = Aspect.AspectFill, HeightRequest = 150 };
            image.SetBinding(Image.SourceProperty, nameof(NavigationItem.BackgroundImage));
            var icon = new Label { FontSize = 24 };
            icon.SetDynamicResource(StyleProperty, "FontIcon");
            icon.SetBinding(Label.TextProperty, nameof(NavigationItem.Icon));
            // The item's BackgroundColor colours the icon text here, not a background.
            icon.SetBinding(Label.TextColorProperty, nameof(NavigationItem.BackgroundColor));
            var name = new Label { FontSize = 18 };
            name.SetDynamicResource(StyleProperty, "LabelBoldStyle");
            name.SetBinding(Label.TextProperty, nameof(NavigationItem.Name));
            var description = new Label { FontSize = 14, Opacity = 0.7 };
            description.SetBinding(Label.TextProperty, nameof(NavigationItem.Description));
            Padding = 6;
            Content = new AppName.Core.CardView
            {
                Children = { new StackLayout { Children = { image, new StackLayout { Padding = new Thickness(14, 0), Children = { icon, name, description } } } } }
            };
        }
    }

    public enum LineMode
    {
        Straight,
        Spline
    }

    public enum PointMode
    {
        None,
        Circle
    }

    /// <summary>
    /// A line chart of the numbers in ItemsSource; it keeps them and its options, drawing is a renderer's.
    /// </summary>
    public class LineChart : View
    {
        /// <summary>
        /// Defaults: value labels shown, line width 1, straight lines, circle points and AreaAlpha
        /// 0; ItemsSource has no default and no change callback.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(LineChart));
        public static readonly BindableProperty DefaultEntryColorProperty = BindableProperty.Create(nameof(DefaultEntryColor), typeof(Color), typeof(LineChart), Color.Default);
        public static readonly BindableProperty ShowValueLabelProperty = BindableProperty.Create(nameof(ShowValueLabel), typeof(bool), typeof(LineChart), true);
        public static readonly BindableProperty LineSizeProperty = BindableProperty.Create(nameof(LineSize), typeof(double), typeof(LineChart), 1d);
        public static readonly BindableProperty LineModeProperty = BindableProperty.Create(nameof(LineMode), typeof(LineMode), typeof(LineChart), LineMode.Straight);
        public static readonly BindableProperty PointModeProperty = BindableProperty.Create(nameof(PointMode), typeof(PointMode), typeof(LineChart), PointMode.Circle);
        public static readonly BindableProperty AreaAlphaProperty = BindableProperty.Create(nameof(AreaAlpha), typeof(double), typeof(LineChart), 0d);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public Color DefaultEntryColor { get => (Color)GetValue(DefaultEntryColorProperty); set => SetValue(DefaultEntryColorProperty, value); }
        public bool ShowValueLabel { get => (bool)GetValue(ShowValueLabelProperty); set => SetValue(ShowValueLabelProperty, value); }
        public double LineSize { get => (double)GetValue(LineSizeProperty); set => SetValue(LineSizeProperty, value); }
        public LineMode LineMode { get => (LineMode)GetValue(LineModeProperty); set => SetValue(LineModeProperty, value); }
        public PointMode PointMode { get => (PointMode)GetValue(PointModeProperty); set => SetValue(PointModeProperty, value); }
        public double AreaAlpha { get => (double)GetValue(AreaAlphaProperty); set => SetValue(AreaAlphaProperty, value); }
    }

    /// <summary>
    /// A round avatar; the status mark beside it is drawn by a renderer from Status.
    /// </summary>
    public class AvatarWithStatus : ContentView
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(AvatarWithStatus));
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(string), typeof(AvatarWithStatus));

        public AvatarWithStatus()
        {
            var image = new CircleCachedImage();
            // The binding's source is the control itself, so the image follows Source whatever
            // binding context the avatar gets; Status is only stored here.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(Source), source: this));
            Content = image;
        }

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public string Status { get => (string)GetValue(StatusProperty); set => SetValue(StatusProperty, value); }
    }
}
