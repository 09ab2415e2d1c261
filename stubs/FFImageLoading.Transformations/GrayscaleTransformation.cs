// Stand-in for FFImageLoading's GrayscaleTransformation: shows an image in shades of grey (kept, no renderer draws it).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class GrayscaleTransformation : ITransformation
    {
    }
}
