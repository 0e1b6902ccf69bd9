/*
 * Paints rounded frames onto a SkiaSharp canvas for Forms canvas views, from a FrameParameters
 * description.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace SolsaNo.Helpers
{
    public static class SkiaHelper
    {
        /// <summary>
        /// Clears the surface and draws a rounded rectangle filling it: the background first, then
        /// the border inside the edges.
        /// </summary>
        public static void DrawFrame(this SKPaintSurfaceEventArgs e, FrameParameters parameters)
        {
            var canvas = e.Surface.Canvas;
            // Clearing leaves the surface transparent, so whatever is behind the view shows
            // outside the rounded corners.
            canvas.Clear();

            // The stroke is centred on the rectangle's edge, so insetting by half its width keeps
            // the border inside: width 2 on a 100×40 surface gives the rect (1,1)-(99,39).
            var inset = parameters.StrokeWidth / 2;
            var rect = new SKRect(inset, inset, e.Info.Width - inset, e.Info.Height - inset);

            // A colour whose alpha isn't positive is not filled.
            if (parameters.BackgroundColor.A > 0)
            {
                using (var fill = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true, Color = parameters.BackgroundColor.ToSKColor() })
                {
                    canvas.DrawRoundRect(rect, parameters.Radius, parameters.Radius, fill);
                }
            }

            // The border also needs a positive width; drawn after the fill, it sits on top.
            if (parameters.BorderColor.A > 0 && parameters.StrokeWidth > 0)
            {
                using (var stroke = new SKPaint { Style = SKPaintStyle.Stroke, IsAntialias = true, StrokeWidth = parameters.StrokeWidth, Color = parameters.BorderColor.ToSKColor() })
                {
                    canvas.DrawRoundRect(rect, parameters.Radius, parameters.Radius, stroke);
                }
            }
        }
    }
}
