/*
 * Shows an article list bound to a view model, and pushes a detail page for the tapped article
 * onto the navigation stack.
 */
using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
    public partial class ArticlesClassicViewPage : ContentPage
    {
        public ArticlesClassicViewPage()
        {
            InitializeComponent();

            // Passes "ArticlesClassicViewPage.xaml", which is the runtime type name plus ".xaml".
            BindingContext = new ArticlesListViewModel($"{this.GetType().Name}.xaml");
        }

        async void OnItemTapped (object sender, System.EventArgs e)
        {
            ArticleDetailPage page = new ArticleDetailPage((sender as ListView).SelectedItem as ArticleData);
            await Navigation.PushAsync(page);
        }
    }
}
