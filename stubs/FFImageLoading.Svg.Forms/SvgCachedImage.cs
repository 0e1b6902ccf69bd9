// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage and SvgImageSource.
using System.Reflection;
using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }

    public static class SvgImageSource
    {
        // The SVG is an embedded resource of the calling assembly.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource FromResource(string resource)
        {
            return ImageSource.FromResource(resource, Assembly.GetCallingAssembly());
        }
    }
}
