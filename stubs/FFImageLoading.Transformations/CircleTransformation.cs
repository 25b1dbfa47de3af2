// Stand-in for the FFImageLoading transformations, which no registry here serves: names the
// circle crop the XAML asks for. Nothing is drawn here.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}
