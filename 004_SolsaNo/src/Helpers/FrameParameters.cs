using Xamarin.Forms;

namespace SolsaNo.Helpers
{
    /// <summary>
    /// How SkiaHelper.DrawFrame draws a rounded frame; an unset colour is not drawn.
    /// </summary>
    public class FrameParameters
    {
        public Color BorderColor { get; set; }

        public Color BackgroundColor { get; set; }

        public float Radius { get; set; }

        public float StrokeWidth { get; set; } = 2;
    }
}
