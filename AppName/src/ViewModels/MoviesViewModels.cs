using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;

namespace AppName
{
    public class CastMember
    {
        public string Name { get; set; }
    }

    public class FlowMovieData
    {
        public string Name { get; set; }
        public string Director { get; set; }
        public string PosterImage { get; set; }
        public string BackdropImage { get; set; }
        public string TrailerVideo { get; set; }
        public string Overview { get; set; }
        public double Rating { get; set; }
        public string RatingLabel { get; set; }
        public List<string> Genres { get; set; }
        public List<CastMember> Cast { get; set; }
        // A colour text such as "#2B4C6F"; the bindings to Color properties convert it.
        public string Color { get; set; }

        // The section rows show the poster.
        public string Source => PosterImage;
    }

    public class MoviesSection
    {
        public string Title { get; set; }
        public List<FlowMovieData> Movies { get; set; }
    }

    /// <summary>
    /// The featured movies and the one shown; the main page's header and the featured page share one.
    /// </summary>
    public class FeaturedMoviesViewModel : ObservableObject
    {
        int position;

        public FeaturedMoviesViewModel() => Movies = SampleData.Load<List<FlowMovieData>>("FeaturedMoviesPage.xaml");

        public List<FlowMovieData> Movies { get; }

        public int Position
        {
            get => position;
            set => Set(ref position, value);
        }
    }

    /// <summary>
    /// The sections of the movies screen; their movies are named in the data and taken from the featured ones.
    /// </summary>
    public class MoviesMainViewModel
    {
        public MoviesMainViewModel(string pageFileName)
        {
            Sections = SampleData.Load<List<MoviesSection>>(pageFileName);
            foreach (var section in Sections)
                section.Movies = section.Movies.Select(m => Featured.Movies.First(f => f.Name == m.Name)).ToList();
        }

        public FeaturedMoviesViewModel Featured { get; } = new FeaturedMoviesViewModel();

        public List<MoviesSection> Sections { get; }
    }
}
