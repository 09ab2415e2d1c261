using Xamarin.Forms;

namespace AppName
{
    public partial class MoviesMainPage : ContentPage
    {
        private DataTemplate CreateMoviesSectionTemplate()
        {
            // The factory runs on each CreateContent, so every section gets its own view.
            return new DataTemplate(() => new MoviesSectionTemplate());
        }
    }
}
