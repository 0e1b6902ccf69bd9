/*
 * Places visible children in rows. GetLines fills each row greedily while the next child plus
 * Spacing still fits the width, and both measuring and layout reuse it. OnMeasure sizes only the
 * first MaxLines rows. LayoutChildren still walks every row but gives children on rows past the
 * limit a zero rectangle at the origin, so they take no room. Changing Spacing or MaxLines
 * invalidates the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Lays children out left to right and starts a new line when the next one does not fit.
    /// With MaxLines above zero, children past that line get no room.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(WrapLayout), 5d, propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty MaxLinesProperty =
            BindableProperty.Create(nameof(MaxLines), typeof(int), typeof(WrapLayout), 0, propertyChanged: OnLayoutPropertyChanged);

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        public int MaxLines
        {
            get => (int)GetValue(MaxLinesProperty);
            set => SetValue(MaxLinesProperty, value);
        }

        static void OnLayoutPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((WrapLayout)bindable).InvalidateLayout();
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // A MaxLines of 0 or less means no limit.
            var lines = GetLines(widthConstraint).Take(MaxLines > 0 ? MaxLines : int.MaxValue).ToList();
            if (lines.Count == 0)
                return new SizeRequest(Size.Zero);

            // Width is that of the widest row, each row adding Spacing between its children.
            // Height sums each row's tallest child plus Spacing between rows. For example, rows of
            // 40 and 30, then 50, with Spacing 5 give a width of max(75, 50) = 75.
            var width = lines.Max(line => line.Sum(x => x.Value.Width) + Spacing * (line.Count - 1));
            var height = lines.Sum(line => line.Max(x => x.Value.Height)) + Spacing * (lines.Count - 1);
            return new SizeRequest(new Size(width, height));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var top = y;
            var lineIndex = 0;
            foreach (var line in GetLines(width))
            {
                // Rows past the limit are still counted and still advance top, but their children
                // are given an empty rectangle.
                var shown = MaxLines <= 0 || lineIndex < MaxLines;
                var lineHeight = line.Max(item => item.Value.Height);
                var left = x;
                foreach (var item in line)
                {
                    // Every child on a shown row gets the row's full height and its own measured
                    // width.
                    var bounds = shown ? new Rectangle(left, top, item.Value.Width, lineHeight) : new Rectangle(x, y, 0, 0);
                    LayoutChildIntoBoundingRegion(item.Key, bounds);
                    left += item.Value.Width + Spacing;
                }
                top += lineHeight + Spacing;
                lineIndex++;
            }
        }

        List<List<KeyValuePair<View, Size>>> GetLines(double width)
        {
            var lines = new List<List<KeyValuePair<View, Size>>>();
            List<KeyValuePair<View, Size>> line = null;
            double lineWidth = 0;

            // Invisible children are skipped here, so they are neither measured nor placed.
            foreach (var child in Children.Where(c => c.IsVisible))
            {
                var size = child.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request;
                // A new row takes its first child whatever its width, so a child wider than the
                // layout sits alone on its row. For example, with width 100 and Spacing 5,
                // children of 60, 30 and 20 fill a row to 95, and the 20 starts a second row
                // because 95 + 5 + 20 = 120.
                if (line == null || lineWidth + Spacing + size.Width > width)
                {
                    line = new List<KeyValuePair<View, Size>>();
                    lines.Add(line);
                    lineWidth = size.Width;
                }
                else
                {
                    lineWidth += Spacing + size.Width;
                }
                line.Add(new KeyValuePair<View, Size>(child, size));
            }

            return lines;
        }
    }
}
