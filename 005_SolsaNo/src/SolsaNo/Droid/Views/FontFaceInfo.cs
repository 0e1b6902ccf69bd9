/*
 * FontFaceInfo pairs a Typeface with its font attributes and its owning cache item, and can build
 * a CustomTypefaceSpan from them. The span applies that typeface to text paint for both drawing
 * and measuring, faking any bold or italic the typeface lacks.
 */
using System;
using Android.Graphics;
using Android.Text.Style;
using Android.Widget;
using Xamarin.Forms;

namespace SolsaNo.Droid.Views
{
    public class FontFaceInfo
    {
        private FontAttributes _attribute;

        private Typeface _typeFace;

        /// <summary>
        /// The parent item supplies the FontFamily name passed to the span.
        /// </summary>
        private FontTypefaceCacheItem _parentItem;

        public FontFaceInfo()
        {

        }

        public FontFaceInfo(FontTypefaceCacheItem parentItem, Typeface typeFace)
        {
            _parentItem = parentItem;
            _typeFace = typeFace;
        }

        public FontTypefaceCacheItem ParentItem
        {
            get
            {
                return _parentItem;
            }
            set
            {
                _parentItem = value;
            }
        }

        public FontAttributes Attribute
        {
            get
            {
                return _attribute;
            }
            set
            {
                _attribute = value;
            }
        }

        public Typeface TypeFace
        {
            get
            {
                return _typeFace;
            }
            set
            {
                _typeFace = value;
            }
        }

        /// <summary>
        /// A new span is built on every read. The result is null unless both the typeface and the
        /// parent item are set.
        /// </summary>
        public CustomTypefaceSpan SpanTypeFace
        {
            get
            {
                if (_typeFace != null && _parentItem != null)
                {
                    return new CustomTypefaceSpan(_parentItem.FontFamily, _typeFace);
                }
                return null;
            }
        }
    }
    public class CustomTypefaceSpan : TypefaceSpan
    {
        private readonly Typeface _typeFace;

        public CustomTypefaceSpan(string fontFamily, Typeface typeFace) : base(fontFamily)
        {
            _typeFace = typeFace;
        }

        /// <summary>
        /// Drawing and measuring apply the same typeface, so measured widths match what is
        /// rendered.
        /// </summary>
        public override void UpdateDrawState(global::Android.Text.TextPaint ds)
        {
            ApplyCustomTypeFace(ds, _typeFace);
        }

        public override void UpdateMeasureState(global::Android.Text.TextPaint paint)
        {
            ApplyCustomTypeFace(paint, _typeFace);
        }

        /// <summary>
        /// Replaces the paint's typeface with the given one, faking the bold or italic of the old
        /// style that the new typeface lacks.
        /// </summary>
        private static void ApplyCustomTypeFace(global::Android.Text.TextPaint paint, Typeface typeFace)
        {
            int oldStyle;
            var old = paint.Typeface;
            if (old != null)
            {
                oldStyle = (int)old.Style;
            }
            else
            {
                // With no previous typeface, the old style counts as normal, so nothing is faked.
                oldStyle = 0;
            }
            // These are the style bits the old paint had but the new typeface lacks. For example,
            // old Bold|Italic (3) with an Italic typeface (2) gives 3 & ~2 = 1, so only bold is
            // faked.
            int fake = oldStyle & ~(int)typeFace.Style;
            if ((fake & (int)TypefaceStyle.Bold) != 0)
                paint.FakeBoldText = true;
            if ((fake & (int)TypefaceStyle.Italic) != 0)
                paint.TextSkewX = -0.25f;
            paint.SetTypeface(typeFace);
        }
    }
}
