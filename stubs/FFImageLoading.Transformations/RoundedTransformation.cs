// Stand-in for FFImageLoading's RoundedTransformation: rounds an image's corners by Radius (kept, no renderer draws it).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
    }
}
