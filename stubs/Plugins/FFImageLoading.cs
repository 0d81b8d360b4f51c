// Stand-in for FFImageLoading.Forms: CachedImage is a plain Image with the caching attributes the XAML sets.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }
        public bool TransparencyEnabled { get; set; }
        public bool FadeAnimationEnabled { get; set; }
        public ImageSource LoadingPlaceholder { get; set; }
    }
}
