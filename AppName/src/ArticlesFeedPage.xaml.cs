/*
 * Lists articles through a view model and pushes a detail page for the tapped item onto the
 * navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticlesFeedPage : ContentPage
    {
        public ArticlesFeedPage()
        {
            InitializeComponent();

            // Passes "ArticlesFeedPage.xaml", built from the runtime type name plus extension.
            BindingContext = new ArticlesListViewModel(GetType().Name + ".xaml");
        }

        async void OnItemTapped(System.Object sender, System.EventArgs e)
        {
            // A selection that is not ArticleData reaches the detail page as null.
            ArticleDetailPage nextPage = new ArticleDetailPage(((ListView)sender).SelectedItem as ArticleData);
            await this.Navigation.PushAsync(nextPage);
        }
    }
}
