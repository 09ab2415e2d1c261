/*
 * Builds an article page in code: the article is the binding context, its image, avatar and texts
 * make the header of a list, and the comments fill the list. The two menu handlers show a comment
 * in an alert or remove it, working on the same collection the list shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AppName.Resx;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    public partial class ArticleDetailPage
    {
        readonly ObservableCollection<ArticleCommentData> comments;

        /// <summary>
        /// The article under its image, with the page's sample comments listed below it.
        /// </summary>
        public ArticleDetailPage (ArticleData article)
        {
            // The sample file is named after the runtime type, here "ArticleDetailPage.xaml";
            // wrapping the list in an ObservableCollection lets OnDelete's removals reach the
            // ListView.
            comments = new ObservableCollection<ArticleCommentData> (SampleData.Load<List<ArticleCommentData>> (GetType ().Name + ".xaml"));
            BindingContext = article;
            this.SetBinding (TitleProperty, nameof (ArticleData.Title));

            var header = new StackLayout { Spacing = 10 };
            header.SetDynamicResource (StackLayout.PaddingProperty, "MainWrapperPadding");
            var image = new CachedImage { Aspect = Aspect.AspectFill, HeightRequest = 240 };
            image.SetBinding (CachedImage.SourceProperty, nameof (ArticleData.BackgroundImage));
            header.Children.Add (image);
            var avatar = new CircleCachedImage ();
            avatar.SetDynamicResource (StyleProperty, "AvatarSmall");
            avatar.SetBinding (CachedImage.SourceProperty, nameof (ArticleData.Avatar));
            header.Children.Add (avatar);
            // One label per property, in this order, each bound by path to the article.
            foreach (var path in new[] { nameof (ArticleData.Author), nameof (ArticleData.Section), nameof (ArticleData.When), nameof (ArticleData.Body) }) {
                var label = new Label ();
                label.SetBinding (Label.TextProperty, path);
                header.Children.Add (label);
            }

            Content = new ListView (ListViewCachingStrategy.RecycleElement) {
                Header = header,
                HasUnevenRows = true,
                ItemsSource = comments,
                ItemTemplate = new DataTemplate (CreateCommentCell)
            };
        }

        private async void OnMore (object sender, EventArgs e)
        {
            // The menu item carries the comment of its cell as BindingContext; the cells come from
            // CreateCommentCell.
            var comment = (ArticleCommentData)((MenuItem)sender).BindingContext;
            await DisplayAlert (comment.From.Name, comment.Body, AppResources.StringOK);
        }

        private void OnDelete (object sender, EventArgs e)
        {
            // Removing from comments is all it takes; the list drops the row through the
            // collection's change notice.
            comments.Remove ((ArticleCommentData)((MenuItem)sender).BindingContext);
        }
    }
}
