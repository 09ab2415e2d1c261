/*
 * Builds a featured-movie view as a vertical carousel without indicators. Its items source is the
 * binding context passed through OneToManyConverter with parameter "2". A template selector keyed
 * on each item's Position member picks the first-page template for value 0 and the second-page
 * template for value 1. OnMoveToSecond scrolls the carousel to its second item.
 */
using System;
using AppName.Core;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;

namespace AppName
{
    public partial class FeaturedMovieItemTemplate : ContentView
    {
        /// <summary>
        /// Assigned only in InitializeComponent, so it is null until the constructor has run.
        /// </summary>
        private ExtendedCarouselViewControl carousel;

        public FeaturedMovieItemTemplate()
        {
            InitializeComponent();
        }

        void OnMoveToSecond(object sender, EventArgs e)
        {
            // Index 1 is the second item in the carousel's source.
            carousel.Position = 1;
        }

        object LoadFirstPage() => new FirstPageTemplateLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate();

        object LoadSecondPage() => new SecondPageTemplateLoader { root = this }.LoadDataTemplate();

        private sealed partial class FirstPageTemplateLoader
        {
            internal FeaturedMovieItemTemplate root;
            internal object[] parentValues;
        }

        private sealed partial class SecondPageTemplateLoader
        {
            internal FeaturedMovieItemTemplate root;
        }

        private sealed class GenreTemplateLoader
        {
            internal FeaturedMovieItemTemplate root;

            internal object LoadDataTemplate() => root.CreateTagTemplate().CreateContent();
        }

        private sealed class CastTemplateLoader
        {
            internal object LoadDataTemplate() => CreateNameTemplate().CreateContent();
        }

        private sealed class CastSeparatorTemplateLoader
        {
            internal object LoadDataTemplate() => FeaturedMovieItemTemplate.LoadDataTemplate(new object[0]);
        }

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(new VideoPlayerResources());
            var oneToManyConverter = new OneToManyConverter();
            resources.Add("OneToManyConverter", oneToManyConverter);
            Resources = resources;

            carousel = new ExtendedCarouselViewControl();
            carousel.StyleId = "carousel";
            carousel.SetValue(CarouselViewControl.ShowIndicatorsProperty, false);
            carousel.SetValue(CarouselViewControl.OrientationProperty, CarouselViewOrientation.Vertical);
            carousel.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            carousel.SetBinding(CarouselViewControl.ItemsSourceProperty,
                new Binding(".", converter: oneToManyConverter, converterParameter: "2"));
            carousel.SetValue(CarouselViewControl.InterPageSpacingProperty, 0);

            var selector = new IntMemberTemplateSelector();
            selector.MemberName = "Position";

            var firstPage = new IntMemberTemplateSelectorItem();
            firstPage.Value = 0;
            firstPage.DataTemplate = new DataTemplate(LoadFirstPage);
            selector.Items.Add(firstPage);

            var secondPage = new IntMemberTemplateSelectorItem();
            secondPage.Value = 1;
            secondPage.DataTemplate = new DataTemplate(LoadSecondPage);
            selector.Items.Add(secondPage);

            carousel.SetValue(CarouselViewControl.ItemTemplateProperty, selector);

            Content = carousel;
        }
    }
}
