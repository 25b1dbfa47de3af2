// Stand-in for the FFImageLoading image loader, which no registry here serves: an Image that
// holds the placeholder and transformations the XAML sets. Nothing is downloaded or drawn here.
using System.Collections.Generic;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public ImageSource LoadingPlaceholder { get; set; }

        public List<Work.ITransformation> Transformations { get; set; } = new List<Work.ITransformation>();
    }
}
