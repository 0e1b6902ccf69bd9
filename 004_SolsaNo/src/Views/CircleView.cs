/*
 * Paints a filled circle with centred text on a SkiaSharp canvas. Text is a bindable property
 * whose change callback invalidates the surface. Color and TextColor are plain fields whose
 * setters also invalidate it, so they cannot be the target of a binding. Each invalidation leads
 * to OnPaintSurface, which redraws everything from the current values.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    class CircleView : SKCanvasView
    {
        public static BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(CircleView),
            null,
            BindingMode.OneWay,
            null,
            TextChanged
        );
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal)) return;
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        private Color color = default(Color);
        public Color Color {
            get { return color; }
            set {
                if (color == value) return;
                color = value;
                OnPropertyChanged(nameof(Color));
                InvalidateSurface();
            }
        }

        private Color textColor = default(Color);
        public Color TextColor
        {
            get { return textColor; }
            set
            {
                if (textColor == value) return;
                textColor = value;
                OnPropertyChanged(nameof(TextColor));
                InvalidateSurface();
            }
        }
        /// <summary>
        /// A Text change repaints the surface, as a Color or TextColor change does.
        /// </summary>
        private static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CircleView cv = (CircleView)bindable;
            cv.InvalidateSurface();
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            // With no text the surface is cleared and nothing is painted, not even the circle.
            if (Text == null) { e.Surface.Canvas.Clear(); return; }

            SKCanvas canvas = e.Surface.Canvas;
            canvas.Clear();
            // Dividing pixel width by the view's width in device-independent units lets later
            // coordinates use view units; for example, a 40-unit view drawn on 120 pixels gets a
            // scale of 3.
            canvas.Scale(e.Info.Width / (float) Width);
            float width = (float) Width;
            float height = (float) Height;

            canvas.Clear();

            using (SKPaint brush = new SKPaint())
            {
                brush.Color = Color.ToSKColor();
                brush.IsAntialias = true;
                // The centre is the middle of the view and the radius is half its width, so a view
                // shorter than it is wide cuts the circle off at the top and bottom.
                canvas.DrawCircle(width / 2, height / 2, width / 2, brush);
            }

            using (SKPaint brush = new SKPaint())
            {
                brush.Color = TextColor.ToSKColor();
                brush.IsAntialias = true;
                // Text size follows the view width, so a 40-unit-wide view gets 16-unit text.
                brush.TextSize = width * 0.4f;
                brush.TextAlign = SKTextAlign.Center;

                SKRect bounds = new SKRect();
                brush.MeasureText(Text, ref bounds);
                // The y value of DrawText is the baseline, so adding half the measured text height
                // lowers the text until it sits roughly in the vertical middle; centre alignment
                // handles the horizontal.
                canvas.DrawText(Text, width / 2, height / 2 + bounds.Height / 2, brush);
            }
        }
    }
}
