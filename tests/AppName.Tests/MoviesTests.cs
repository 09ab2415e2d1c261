/*
 * Tests the movie screens, whose featured section is a carousel tied to a view model Position in
 * both directions. Tests move the carousel by setting Position in code and checking that the
 * screen follows, or through Swipe and checking that the view model follows. The header test
 * carries a position from the main page to the featured page and back. Detail and trailer tests
 * tap posters or icons and read the page that opens or the video player's settings.
 */
using System.Linq;
using AppName.Core;
using CarouselView.FormsPlugin.Abstractions;
using FormsHost;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class MoviesTests : AppSession
    {
        public MoviesTests(ApiFixture api) : base(api) { }

        // A finger swipe: the carousel's renderer moves it to that page.
        static void Swipe(Page page, int position)
        {
            ((IElementController)page.FindByName<ExtendedCarouselViewControl>("carousel")).SetValueFromRenderer(CarouselViewControl.PositionProperty, position);
            // Pump runs the UI work queued by the position change before the test reads the
            // screen.
            StubPlatform.Pump();
        }

        MoviesMainPage OpenMovies()
        {
            OpenFromMenu("Movies Main Page");
            return WaitFor<MoviesMainPage>();
        }

        [Fact]
        public void MoviesScreenOpensModallyWithItsSectionsAndItsCloseItemClosesIt()
        {
            var page = OpenMovies();
            // The main page's parent, its navigation page, must be on the modal stack.
            Assert.Contains(page.Parent, app.MainPage.Navigation.ModalStack);
            var screen = Screen.Split('\n');
            // The section headers are compared by line index, so In Theaters must come first.
            // Screen is passed as the failure message.
            Assert.True(screen.ToList().IndexOf("In Theaters") < screen.ToList().IndexOf("Coming Soon"), Screen);
            Assert.Contains("The Long Harbor", screen);
            Tap("close_icon.png");
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.IsNotType<MoviesMainPage>(Current);
        }

        [Fact]
        public void FeaturedMoviesScreenShowsTheMoviesAndFollowsItsPosition()
        {
            OpenFromMenu("Featured Movies Page");
            var page = WaitFor<FeaturedMoviesPage>();
            WaitForText("The Long Harbor");
            Assert.Contains("Directed by Mara Keane", Screen);
            var movies = (FeaturedMoviesViewModel)page.BindingContext;
            // Setting the view model moves the carousel to the second movie and gives the page
            // that movie's background colour.
            movies.Position = 1;
            WaitForText("Neon Orchard");
            Assert.Equal(Color.FromHex("#6F2B5A"), page.BackgroundColor);
            Swipe(page, 3);
            // The swipe writes back into the view model, showing that the position flows in both
            // directions.
            Assert.Equal(3, movies.Position);
            WaitForText("Cold Signal");
            Assert.DoesNotContain("Neon Orchard", Screen);
        }

        [Fact]
        public void FeaturedMovieNextShowsItsOverviewGenresAndCastAndPlaysItsTrailer()
        {
            OpenFromMenu("Featured Movies Page");
            WaitFor<FeaturedMoviesPage>();
            Tap("\uE93B");
            WaitForText("Overview");
            var screen = Screen.Split('\n');
            Assert.Contains("A lighthouse keeper finds a letter that was never delivered.", screen);
            Assert.Contains("DRAMA", screen);
            Assert.Contains("MYSTERY", screen);
            // SkipWhile keeps everything from the cast label to the end, so the cast must be the
            // last lines on screen, with a colon line between names.
            Assert.Equal(new[] { "CAST:  ", "Elena Ruiz", ":", "Tom Avery" }, screen.SkipWhile(l => l != "CAST:  ").ToArray());
            Tap("Watch trailer");
            // The trailer page is the content page whose content is a video player. It must start
            // playing with its control template set.
            var player = (VideoPlayer)((ContentPage)WaitFor<ContentPage>(p => p.Content is VideoPlayer)).Content;
            Assert.Equal("https://example.com/trailers/long-harbor.mp4", player.Source);
            Assert.True(player.IsPlaying);
            Assert.NotNull(player.ControlTemplate);
        }

        [Fact]
        public void FeaturedHeaderOpensTheFeaturedMoviesOnTheSamePosition()
        {
            var page = OpenMovies();
            ((MoviesMainViewModel)page.BindingContext).Featured.Position = 1;
            // Position 1 is the second movie, whose backdrop file ends in _2.
            WaitForText("[image movie_backdrop_2.jpg]");
            Tap("movie_backdrop_2.jpg");
            var featured = WaitFor<FeaturedMoviesPage>();
            WaitForText("Neon Orchard");
            Swipe(featured, 2);
            // After a swipe to position 2 on the featured page, going back shows the third movie
            // on the main page, so the two pages share the position.
            StubPlatform.Back(app);
            WaitFor<MoviesMainPage>();
            WaitForText("Paper Kites");
        }

        [Fact]
        public void SectionMovieTapOpensItsDetailWithGenresAndCast()
        {
            OpenMovies();
            Tap("movie_poster_2.jpg");
            var detail = WaitFor<MovieDetailPage>();
            Assert.Equal("Neon Orchard", detail.Title);
            var screen = Screen.Split('\n');
            Assert.Contains("Directed by Ken Sato", screen);
            Assert.Contains("ACTION", screen);
            Assert.Contains("SCI-FI", screen);
            // Cast names are separated by colon lines and run to the end of the screen.
            Assert.Equal(new[] { "Ana Lima", ":", "Joe Park", ":", "Rita Cole" }, screen.SkipWhile(l => l != "Ana Lima").ToArray());
        }
    }
}
