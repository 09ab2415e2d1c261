using System.CodeDom.Compiler;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using AppName.Core;
using FFImageLoading.Transformations;

namespace AppName
{
    public partial class ParallaxHeaderArticlePage : ContentPage
    {
        [GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")] private global::AppName.Core.ScrollViewScrollBehavior scroll;
        [GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")] private global::FFImageLoading.Forms.CachedImage img;
        
        private void __InitComponentRuntime ()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof (global::AppName.ParallaxHeaderArticlePage));
            scroll = this.FindByName<global::AppName.Core.ScrollViewScrollBehavior> ("scroll");
            img = this.FindByName<global::FFImageLoading.Forms.CachedImage> ("img");
        }

        private DataTemplate CreateGalleryItemTemplate ()
        {
            return new DataTemplate (() => new FullHeaderArticleGalleryItemTemplate ());
        }

        private DataTemplate CreateCardItemTemplate ()
        {
            return new DataTemplate (() => new FullHeaderArticleCardItemTemplate ());
        }

        private DataTemplate CreateCommentItemTemplate ()
        {
            return new DataTemplate (() =>
            {
                var item = new ArticleCommentVariantItemTemplate ();
                object padding;
                if (!Resources.TryGetValue ("MainWrapperPadding", out padding))
                    Application.Current.Resources.TryGetValue ("MainWrapperPadding", out padding);
                item.Padding = (Thickness)padding;
                return new ViewCell { View = item };
            });
        }
    }
}
