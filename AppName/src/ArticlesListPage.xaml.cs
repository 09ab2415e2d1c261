/*
 * Binds the page to a new ArticlesListViewModel and, on an item tap, pushes an ArticleDetailPage
 * for the selected ArticleData onto the navigation stack.
 */
using System;
using Xamarin.Forms;

namespace AppName
{
    public partial class ArticlesListPage : ContentPage
    {
        public ArticlesListPage()
        {
            InitializeComponent();

            BindingContext = new ArticlesListViewModel();
        }

        private async void OnItemTapped(object sender, EventArgs e)
        {
            // The sender must be a ListView whose SelectedItem is ArticleData, otherwise the
            // detail page receives null.
            var articleDetailPage = new ArticleDetailPage((sender as ListView).SelectedItem as ArticleData);
            await Navigation.PushAsync(articleDetailPage);
        }
    }
}
