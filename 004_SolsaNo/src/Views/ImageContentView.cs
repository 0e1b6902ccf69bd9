/*
 * An empty ContentView subclass with only a parameterless constructor.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class ImageContentView:ContentView
    {
        public ImageContentView()
        {
        }
    }
}
