/*
 * Binds the page to a fresh view model and, when an item is tapped, pushes a detail page for that
 * item's article onto the navigation stack.
 */
namespace AppName {
    using System;
    using Acr.UserDialogs;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class ArticlesColumnsPage : ContentPage {
        
        public ArticlesColumnsPage() {
            this.InitializeComponent();
			this.BindingContext = new ArticlesColumnsViewModel();
        }

		private async void OnItemTapped(object sender, EventArgs e)
		{
			var wrapper = (BindableObject)sender;
			// The tapped element's own binding context supplies the article; when it is not an
			// ArticleData, this yields null.
			var card = wrapper.BindingContext as ArticleData;
			ArticleDetailPage secondPage = new ArticleDetailPage(card);
			await Navigation.PushAsync(secondPage);
		}
    }
}
