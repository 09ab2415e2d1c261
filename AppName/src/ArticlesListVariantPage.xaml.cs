/*
 * Same list-to-detail flow as ArticlesListPage, except the view model is built with a name derived
 * from this page's runtime type.
 */
using System;
using Xamarin.Forms;

namespace AppName
{
    public partial class ArticlesListVariantPage : ContentPage
    {
        public ArticlesListVariantPage()
        {
            InitializeComponent();

            // GetType() uses the runtime type, so this yields "ArticlesListVariantPage.xaml", or a
            // subclass's own name.
            BindingContext = new ArticlesListViewModel(this.GetType().Name + ".xaml");
        }

        private async void OnItemTapped(object sender, EventArgs e)
        {
            var articleDetailPage = new ArticleDetailPage((sender as ListView).SelectedItem as ArticleData);
            await Navigation.PushAsync(articleDetailPage);
        }
    }
}
