/*
 * Movie item view; tapping it pushes a detail page built from the tapped element's bound movie
 * data onto the navigation stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviesSectionItemTemplate : ContentView
    {
        public MoviesSectionItemTemplate()
        {
            InitializeComponent();
        }
        async void OnTapGestureRecognizerTapped(object sender, System.EventArgs args)
        {
            // A binding context that is not FlowMovieData reaches the page as null, and a sender
            // that is not a VisualElement makes the cast throw.
            var page = new MovieDetailPage(((VisualElement)sender).BindingContext as FlowMovieData);

            await Navigation.PushAsync(page);
        }
    }
}
