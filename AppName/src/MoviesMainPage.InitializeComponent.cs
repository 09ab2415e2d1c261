using AppName.Core;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AppName
{
    public partial class MoviesMainPage : ContentPage
    {
        /// <summary>
        /// Every carousel behavior finishes or switches at scroll offset 240, taken from the
        /// CarouselHeightStopsChangingWhenScrollIs resource.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            scrollView = new ScrollView();
            scroll = new ScrollViewScrollBehavior();
            nameScope.RegisterName("scrollView", scrollView);
            if (scrollView.StyleId == null)
                scrollView.StyleId = "scrollView";
            nameScope.RegisterName("scroll", scroll);

            Resources = new ResourceDictionary
            {
                { "SmallHeaderHorizontalAnimationThreshold", 270d },
                { "CarouselHeightStopsChangingWhenScrollIs", 240d }
            };
            var carouselHeightStopsChangingWhenScrollIs = (double)Resources["CarouselHeightStopsChangingWhenScrollIs"];

            SetDynamicResource(BackgroundColorProperty, "BasePageColor");

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            Grid.SetRowSpan(scrollView, 2);
            scrollView.SetValue(AppName.Core.Effects.IgnoreIOSSafeAreaOnScrollViewProperty, IOSSafeArea.Both);
            scrollView.Behaviors.Add(scroll);

            var contentGrid = new Grid();
            contentGrid.SetValue(AppName.Core.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Top);

            var featuredTapArea = new BoxView
            {
                HeightRequest = 480d,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start
            };
            var featuredTap = new TapGestureRecognizer();
            featuredTap.Tapped += OnFeatured;
            featuredTapArea.GestureRecognizers.Add(featuredTap);
            contentGrid.Children.Add(featuredTapArea);

            var sectionsRepeater = new Repeater
            {
                Margin = new Thickness(0d, 480d, 0d, 10d)
            };
            sectionsRepeater.SetBinding(Repeater.ItemsSourceProperty, new Binding("Sections"));
            sectionsRepeater.SetValue(Repeater.OrientationProperty, RepeaterOrientation.Vertical);
            sectionsRepeater.SetValue(Repeater.ItemSizeProperty, (double)new OnIdiom<double> { Phone = 180d, Tablet = 314d });

            var sectionTemplate = new DataTemplate();
            var sectionTemplateLoader = new SectionTemplateLoader();
            sectionTemplateLoader.parentValues = new object[] { sectionTemplate, sectionsRepeater, contentGrid, scrollView, rootGrid, this };
            sectionTemplateLoader.root = this;
            ((IDataTemplate)sectionTemplate).LoadTemplate = sectionTemplateLoader.LoadDataTemplate;
            sectionsRepeater.SetValue(Repeater.ItemTemplateProperty, sectionTemplate);
            contentGrid.Children.Add(sectionsRepeater);

            scrollView.Content = contentGrid;
            rootGrid.Children.Add(scrollView);

            var featuredCarousel = new ExtendedCarouselViewControl
            {
                HeightRequest = 460d,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0d, 0d, 0d, -30d)
            };
            Grid.SetRow(featuredCarousel, 0);
            featuredCarousel.SetBinding(CarouselViewControl.PositionProperty, new Binding("Featured.Position", BindingMode.TwoWay));
            featuredCarousel.SetDynamicResource(CarouselViewControl.CurrentPageIndicatorTintColorProperty, "OverImageTextColor");
            featuredCarousel.SetDynamicResource(CarouselViewControl.IndicatorsTintColorProperty, "BaseTextColor");
            featuredCarousel.SetBinding(CarouselViewControl.ItemsSourceProperty, new Binding("Featured.Movies"));
            featuredCarousel.Style = (Style)Application.Current.Resources["BlurredShadow"];
            featuredCarousel.SetValue(AppName.Core.Effects.ShadowIOSColorProperty, new Color(0d, 0d, 0d, 0.7333333492279053));
            featuredCarousel.InputTransparent = true;
            featuredCarousel.SetValue(CarouselViewControl.ShowIndicatorsProperty, false);

            var carouselTranslation = new AnimatedTranslationY();
            carouselTranslation.SetValue(AnimatedIntervalBaseBehavior.EasingProperty, EasingType.CubicIn);
            carouselTranslation.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            carouselTranslation.SetValue(AnimatedIntervalBaseBehavior.ProgressStartProperty, 0d);
            carouselTranslation.ProgressEnd = carouselHeightStopsChangingWhenScrollIs;
            carouselTranslation.SetValue(AnimatedDouble.StartProperty, (double?)0d);
            carouselTranslation.SetValue(AnimatedDouble.MultiplyValueProperty, -1d);
            carouselTranslation.End = carouselHeightStopsChangingWhenScrollIs;
            featuredCarousel.Behaviors.Add(carouselTranslation);

            var carouselInputTransparent = new AnimatedInputTransparent();
            carouselInputTransparent.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            carouselInputTransparent.Threshold = carouselHeightStopsChangingWhenScrollIs;
            carouselInputTransparent.SetValue(AnimatedBoolean.ValueBeforeThresholdProperty, true);
            featuredCarousel.Behaviors.Add(carouselInputTransparent);

            var carouselIndicators = new AnimatedCustomBooleanProperty();
            carouselIndicators.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            carouselIndicators.Threshold = carouselHeightStopsChangingWhenScrollIs;
            carouselIndicators.SetValue(AnimatedCustomBooleanProperty.TargetPropertyProperty, CarouselViewControl.ShowIndicatorsProperty);
            featuredCarousel.Behaviors.Add(carouselIndicators);

            var carouselShadow = new AnimatedCustomBooleanProperty();
            carouselShadow.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            carouselShadow.Threshold = carouselHeightStopsChangingWhenScrollIs;
            carouselShadow.SetValue(AnimatedCustomBooleanProperty.TargetPropertyProperty, AppName.Core.Effects.ShadowProperty);
            featuredCarousel.Behaviors.Add(carouselShadow);

            var movieTemplate = new DataTemplate();
            var movieTemplateLoader = new FeaturedMovieTemplateLoader();
            movieTemplateLoader.parentValues = new object[] { movieTemplate, featuredCarousel, rootGrid, this };
            movieTemplateLoader.root = this;
            ((IDataTemplate)movieTemplate).LoadTemplate = movieTemplateLoader.LoadDataTemplate;
            featuredCarousel.SetValue(CarouselViewControl.ItemTemplateProperty, movieTemplate);
            rootGrid.Children.Add(featuredCarousel);

            Content = rootGrid;
        }
    }
}
