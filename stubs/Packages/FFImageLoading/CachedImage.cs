// Stand-in for FFImageLoading (not served here): the Forms image view, its renderer's Init and ImageService, as MainActivity
// and the app's XAML use them. A CachedImage is shown as a Forms Image (its Source and Aspect); the stand-in keeps no decoded
// images in memory, so there is nothing for InvalidateMemoryCache to drop.
using Xamarin.Forms;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public void InvalidateMemoryCache()
        {
        }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        // CachedImage needs no renderer of its own: it is drawn as a Forms Image.
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
