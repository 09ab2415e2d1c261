/*
 * Builds the article page in code; the scroll behavior's AbsoluteScrollY drives the header image's
 * opacity and translation and the header text's scale, each over a range ending at the image's
 * height.
 */
using AppName.Core;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParallaxHeaderArticlePage : ContentPage
    {
        private void InitializeComponent()
        {
            SetDynamicResource(BackgroundColorProperty, "BasePageColor");
            SetBinding(TitleProperty, ProvideBinding(new TranslateExtension { Key = "PageTitleParallaxHeaderArticle" }));

            var scrollView = new ScrollView();
            scroll = new ScrollViewScrollBehavior();
            scrollView.Behaviors.Add(scroll);

            var mainGrid = new Grid { RowSpacing = 0d };
            var headerRow = new RowDefinition();
            headerRow.SetBinding(RowDefinition.HeightProperty, ProvideBinding(new OnOrientationDouble { Portrait = 375d, Landscape = 220d }));
            mainGrid.RowDefinitions.Add(headerRow);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84) });

            // Header image with parallax behaviors
            var imageGrid = new Grid { BackgroundColor = Color.Black, IsClippedToBounds = true };
            Grid.SetRow(imageGrid, 0);

            img = new CachedImage { Aspect = Aspect.AspectFill };
            img.SetBinding(CachedImage.SourceProperty, "Article.BackgroundImage");

            var opacityAnimation = new AnimatedOpacity();
            opacityAnimation.SetValue(AnimatedIntervalBaseBehavior.EasingProperty, EasingType.CubicInOut);
            opacityAnimation.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            opacityAnimation.SetValue(AnimatedIntervalBaseBehavior.ProgressStartProperty, 0d);
            opacityAnimation.SetBinding(AnimatedIntervalBaseBehavior.ProgressEndProperty, new Binding("Height", source: img));
            opacityAnimation.SetValue(AnimatedDouble.StartProperty, (double?)1d);
            opacityAnimation.SetValue(AnimatedDouble.EndProperty, (double?)0d);
            img.Behaviors.Add(opacityAnimation);

            var translationAnimation = new AnimatedTranslationY();
            translationAnimation.SetValue(AnimatedIntervalBaseBehavior.EasingProperty, EasingType.CubicOut);
            translationAnimation.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            translationAnimation.SetValue(AnimatedIntervalBaseBehavior.ProgressStartProperty, 0d);
            translationAnimation.SetBinding(AnimatedIntervalBaseBehavior.ProgressEndProperty, new Binding("Height", source: img));
            translationAnimation.SetValue(AnimatedDouble.MultiplyValueProperty, 0.5);
            translationAnimation.SetValue(AnimatedDouble.StartProperty, (double?)0d);
            translationAnimation.SetBinding(AnimatedDouble.EndProperty, new Binding("Height", source: img));
            img.Behaviors.Add(translationAnimation);

            imageGrid.Children.Add(img);
            mainGrid.Children.Add(imageGrid);

            // Header texts
            var headerGrid = new Grid
            {
                RowSpacing = 0d,
                Padding = new Thickness(20d, 0d, 20d, 5d),
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.SetValue(AppName.Core.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Left | IOSSafeArea.Right);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var scaleAnimation = new AnimatedScale();
            scaleAnimation.SetValue(AnimatedIntervalBaseBehavior.EasingProperty, EasingType.CubicInOut);
            scaleAnimation.SetBinding(AnimatedBaseBehavior.ProgressProperty, new Binding("AbsoluteScrollY", source: scroll));
            scaleAnimation.SetValue(AnimatedIntervalBaseBehavior.ProgressStartProperty, 0d);
            scaleAnimation.SetBinding(AnimatedIntervalBaseBehavior.ProgressEndProperty, new Binding("Height", source: img));
            scaleAnimation.SetValue(AnimatedDouble.StartProperty, (double?)1d);
            scaleAnimation.SetValue(AnimatedDouble.EndProperty, (double?)0.85);
            headerGrid.Behaviors.Add(scaleAnimation);

            var whenLabel = new Label { FontSize = 12d, VerticalOptions = LayoutOptions.End };
            Grid.SetRow(whenLabel, 0);
            whenLabel.SetBinding(Label.TextProperty, "Article.When");
            whenLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            headerGrid.Children.Add(whenLabel);

            var titleLabel = new Label();
            Grid.SetRow(titleLabel, 1);
            titleLabel.SetBinding(Label.TextProperty, "Article.Title");
            titleLabel.Style = GetStaticResource<Style>("LabelBoldStyle");
            titleLabel.FontSize = 26d;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            headerGrid.Children.Add(titleLabel);

            var sectionLabel = new Label { FontSize = 16d, VerticalOptions = LayoutOptions.Start };
            Grid.SetRow(sectionLabel, 2);
            sectionLabel.SetBinding(Label.TextProperty, "Article.Section");
            sectionLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            headerGrid.Children.Add(sectionLabel);

            var statsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(statsLayout, 2);

            var likesLabel = new Label
            {
                FontSize = 16d,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            likesLabel.SetBinding(Label.TextProperty, "Article.Likes");
            likesLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            statsLayout.Children.Add(likesLabel);

            var likesIcon = new Label
            {
                FontSize = 20d,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "\uE97D",
                FontFamily = GetStaticResource<string>("IconsFontFamily")
            };
            likesIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            statsLayout.Children.Add(likesIcon);

            var followersLabel = new Label
            {
                FontSize = 16d,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            followersLabel.SetBinding(Label.TextProperty, "Article.Followers");
            followersLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            statsLayout.Children.Add(followersLabel);

            var followersIcon = new Label
            {
                FontSize = 20d,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "\uE9B0",
                FontFamily = GetStaticResource<string>("IconsFontFamily")
            };
            followersIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            statsLayout.Children.Add(followersIcon);

            headerGrid.Children.Add(statsLayout);
            mainGrid.Children.Add(headerGrid);

            // Article content
            var contentLayout = new StackLayout { Spacing = 20d, Padding = new Thickness(20d) };
            Grid.SetRow(contentLayout, 1);
            contentLayout.SetValue(AppName.Core.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Left | IOSSafeArea.Right);

            var bodyLabel = new Label();
            bodyLabel.SetBinding(Label.TextProperty, "Article.Body");
            contentLayout.Children.Add(bodyLabel);

            var relatedRepeater = new Repeater();
            relatedRepeater.SetBinding(Repeater.ItemsSourceProperty, "Related");
            relatedRepeater.SetValue(Repeater.OrientationProperty, RepeaterOrientation.Horizontal);
            relatedRepeater.HeightRequest = 90d;
            relatedRepeater.SetValue(Repeater.SpacingProperty, 15d);
            relatedRepeater.HorizontalOptions = LayoutOptions.Start;
            relatedRepeater.VerticalOptions = LayoutOptions.Center;
            relatedRepeater.SetValue(Repeater.ScrollPaddingProperty, new Thickness(0d));
            relatedRepeater.SetValue(Repeater.ScrollBarVisibilityProperty, ScrollBarVisibility.Never);
            relatedRepeater.SetValue(Repeater.ItemSizeProperty, (double)new OnIdiom<double> { Phone = 120d, Tablet = 180d });
            relatedRepeater.SetValue(Repeater.ItemTemplateProperty, new DataTemplate(new RelatedItemTemplate { root = this }.LoadDataTemplate));
            contentLayout.Children.Add(relatedRepeater);

            var secondBodyLabel = new Label();
            secondBodyLabel.SetBinding(Label.TextProperty, "Article.Body");
            contentLayout.Children.Add(secondBodyLabel);

            var cardsGrid = new GridView();
            cardsGrid.SetValue(GridView.ColumnCountProperty, 3);
            cardsGrid.SetValue(Grid.ColumnSpacingProperty, 10d);
            cardsGrid.SetValue(Grid.RowSpacingProperty, 0d);
            cardsGrid.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0d));
            cardsGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            cardsGrid.SetBinding(GridView.ItemsSourceProperty, "Cards");
            cardsGrid.SetValue(GridView.ItemTemplateProperty, new DataTemplate(new CardItemTemplate { root = this }.LoadDataTemplate));
            contentLayout.Children.Add(cardsGrid);

            var thirdBodyLabel = new Label();
            thirdBodyLabel.SetBinding(Label.TextProperty, "Article.Body");
            contentLayout.Children.Add(thirdBodyLabel);

            // Author box
            var authorGrid = new Grid
            {
                RowSpacing = 0d,
                Margin = new Thickness(-20d, 0d, -20d, 0d),
                ColumnSpacing = 10d
            };
            authorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            authorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            authorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            authorGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            authorGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            var authorBackground = new BoxView();
            authorBackground.SetDynamicResource(BackgroundColorProperty, "MainWrapperBackgroundColor");
            Grid.SetRowSpan(authorBackground, 2);
            Grid.SetColumnSpan(authorBackground, 3);
            authorGrid.Children.Add(authorBackground);

            var avatarImage = new CircleCachedImage
            {
                Margin = new Thickness(0d, 0d),
                HeightRequest = 40d,
                WidthRequest = 40d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(avatarImage, 0);
            Grid.SetColumn(avatarImage, 0);
            Grid.SetRowSpan(avatarImage, 2);
            avatarImage.SetBinding(CachedImage.SourceProperty, "Article.Avatar");
            avatarImage.Style = GetStaticResource<Style>("Avatar");
            authorGrid.Children.Add(avatarImage);

            var authorLabel = new Label { VerticalOptions = LayoutOptions.End };
            Grid.SetRow(authorLabel, 0);
            Grid.SetColumn(authorLabel, 1);
            authorLabel.SetBinding(Label.TextProperty, "Article.QuoteAuthor");
            authorLabel.Style = GetStaticResource<Style>("LabelBoldStyle");
            authorGrid.Children.Add(authorLabel);

            var authorStatsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(authorStatsLayout, 1);
            Grid.SetColumn(authorStatsLayout, 1);

            var authorLikesIcon = new Label
            {
                FontSize = 14d,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "\uE97D",
                FontFamily = GetStaticResource<string>("IconsFontFamily")
            };
            authorLikesIcon.SetDynamicResource(Label.TextColorProperty, "AccentColor");
            authorStatsLayout.Children.Add(authorLikesIcon);

            authorStatsLayout.Children.Add(new Label { Text = "420", VerticalOptions = LayoutOptions.Center });

            var authorLocationIcon = new Label
            {
                FontSize = 14d,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "\uE9AC",
                FontFamily = GetStaticResource<string>("IconsFontFamily")
            };
            authorLocationIcon.SetDynamicResource(Label.TextColorProperty, "AccentColor");
            authorStatsLayout.Children.Add(authorLocationIcon);

            authorStatsLayout.Children.Add(new Label { Text = "Uruguay", VerticalOptions = LayoutOptions.Center });

            authorGrid.Children.Add(authorStatsLayout);

            var adminTag = new Tag();
            Grid.SetRow(adminTag, 0);
            Grid.SetRowSpan(adminTag, 2);
            Grid.SetColumn(adminTag, 2);
            adminTag.SetValue(Tag.TextProperty, "ADMIN");
            adminTag.SetDynamicResource(Tag.TextColorProperty, "OverImageTextColor");
            adminTag.SetDynamicResource(BackgroundColorProperty, "ComplementColor");
            adminTag.Margin = new Thickness(20d, 0d);
            adminTag.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(15d, 1d));
            adminTag.SetValue(Tag.CornerRadiusProperty, 7d);
            adminTag.HeightRequest = 14d;
            adminTag.SetValue(Tag.FontSizeProperty, 10d);
            adminTag.VerticalOptions = LayoutOptions.Center;
            authorGrid.Children.Add(adminTag);

            contentLayout.Children.Add(authorGrid);

            // Comments
            var commentsCountLabel = new Label();
            commentsCountLabel.SetBinding(Label.TextProperty, new Binding("Comments.Count", stringFormat: "{0:F0} Comments"));
            commentsCountLabel.Style = GetStaticResource<Style>("LabelBoldStyle");
            commentsCountLabel.VerticalOptions = LayoutOptions.Center;
            contentLayout.Children.Add(commentsCountLabel);

            var commentsList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                Margin = new Thickness(-20d, 0d),
                SeparatorVisibility = SeparatorVisibility.None
            };
            commentsList.SetBinding(ListView.ItemsSourceProperty, "Comments");
            commentsList.HasUnevenRows = false;
            commentsList.TranslationY = -2d;
            commentsList.SetDynamicResource(BackgroundColorProperty, "BasePageColor");
            commentsList.RowHeight = 90;
            commentsList.ItemTemplate = new DataTemplate(new CommentItemTemplate { root = this }.LoadDataTemplate);
            contentLayout.Children.Add(commentsList);

            mainGrid.Children.Add(contentLayout);

            // Add comment button
            var addCommentButton = new Button
            {
                Margin = new Thickness(20d, 0d),
                HeightRequest = 44d
            };
            Grid.SetRow(addCommentButton, 2);
            addCommentButton.Clicked += OnPrimaryActionButtonClicked;
            addCommentButton.VerticalOptions = LayoutOptions.Center;
            addCommentButton.SetBinding(Button.TextProperty, ProvideBinding(new TranslateExtension { Key = "ButtonAddComment" }));
            addCommentButton.Style = GetStaticResource<Style>("PrimaryActionButtonStyle");
            addCommentButton.SetBinding(WidthRequestProperty, ProvideBinding(new OnOrientationDouble { LandscapePhone = 200d, LandscapeTablet = 400d }));
            addCommentButton.SetBinding(View.HorizontalOptionsProperty, ProvideBinding(new OnOrientationLayoutOptions
            {
                PortraitPhone = LayoutOptions.Fill,
                LandscapePhone = LayoutOptions.Center,
                PortraitTablet = LayoutOptions.Fill,
                LandscapeTablet = LayoutOptions.Center
            }));
            mainGrid.Children.Add(addCommentButton);

            scrollView.Content = mainGrid;
            Content = scrollView;
        }

        private static BindingBase ProvideBinding(IMarkupExtension<Binding> extension)
        {
            return extension.ProvideValue(null);
        }

        private static T GetStaticResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
