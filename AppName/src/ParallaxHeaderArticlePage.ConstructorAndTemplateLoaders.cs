/*
 * Completes the article page: the constructor builds the markup and binds a view model keyed by
 * the page's file name, and the button handler shows an alert. Each nested template class calls
 * one of the page's template factories through root, which must be set first.
 */
using System;
using AppName.Resx;

namespace AppName
{
    public partial class ParallaxHeaderArticlePage
    {
        public ParallaxHeaderArticlePage()
        {
            InitializeComponent();
            // GetType().Name gives "ParallaxHeaderArticlePage.xaml" here, but a subclass would
            // pass its own name.
            BindingContext = new ComplexArticleDetailViewModel($"{GetType().Name}.xaml");
        }

        private void OnPrimaryActionButtonClicked(object sender, EventArgs e)
        {
            DisplayAlert(AppResources.StringButtonTapped, AppResources.ButtonAddComment, AppResources.StringOK);
        }

        private class RelatedItemTemplate
        {
            internal ParallaxHeaderArticlePage root;
            internal object LoadDataTemplate() => root.CreateGalleryItemTemplate().CreateContent();
        }

        private class CardItemTemplate
        {
            internal ParallaxHeaderArticlePage root;
            internal object LoadDataTemplate() => root.CreateCardItemTemplate().CreateContent();
        }

        private class CommentItemTemplate
        {
            internal ParallaxHeaderArticlePage root;
            internal object LoadDataTemplate() => root.CreateCommentItemTemplate().CreateContent();
        }
    }
}
