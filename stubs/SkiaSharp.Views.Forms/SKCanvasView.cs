// Stand-in for SkiaSharp.Views.Forms' SKCanvasView: InvalidateSurface paints the view on a real SkiaSharp surface.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        // An unsized view paints on a 1x1 surface.
        public void InvalidateSurface()
        {
            // The surface is painted at once, on a new offscreen surface sized from Width and
            // Height with no pixel scaling. SkiaSharp's view only queues a redraw of its on-screen
            // surface, which is sized in device pixels.
            var info = new SKImageInfo(Math.Max(1, (int)Math.Ceiling(Width)), Math.Max(1, (int)Math.Ceiling(Height)));
            using (var surface = SKSurface.Create(info))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            }
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
