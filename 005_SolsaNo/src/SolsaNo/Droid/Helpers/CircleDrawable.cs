/*
 * Drawable that paints a filled, anti-aliased circle centred in its bounds, with a radius of half
 * the shorter side; bounds of 40 by 30 give a radius of 15. Alpha and colour filter go straight to
 * the paint, and opacity is always reported as translucent.
 */
using Android.Graphics;
using Android.Graphics.Drawables;

namespace SolsaNo.Droid.Helpers
{
    /// <summary>
    /// Fills the largest circle that fits its bounds with one colour.
    /// </summary>
    public class CircleDrawable : Drawable
    {
        readonly Paint paint = new Paint(PaintFlags.AntiAlias);

        public CircleDrawable(Color color)
        {
            paint.Color = color;
        }

        public override void Draw(Canvas canvas)
        {
            var bounds = Bounds;
            canvas.DrawCircle(bounds.ExactCenterX(), bounds.ExactCenterY(), System.Math.Min(bounds.Width(), bounds.Height()) / 2f, paint);
        }

        public override void SetAlpha(int alpha)
        {
            paint.Alpha = alpha;
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
            paint.SetColorFilter(colorFilter);
        }

        public override int Opacity => (int)Format.Translucent;
    }
}
