/*
 * Caches Android typefaces for one font family, keeping one per FontAttributes value, so a
 * renderer can reuse a loaded typeface instead of building it again.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using SolsaNo.Droid.Views;
using Xamarin.Forms;

namespace SolsaNo.Droid
{
    /// <summary>
    /// One font family with the typeface loaded for each of its attributes.
    /// </summary>
    public class FontTypefaceCacheItem
    {
        /// <summary>
        /// Holds at most one entry per attribute, because SetAttributeTypeface replaces an existing
        /// entry instead of adding another.
        /// </summary>
        readonly List<FontFaceInfo> faces = new List<FontFaceInfo>();

        public FontTypefaceCacheItem(string fontFamily)
        {
            FontFamily = fontFamily;
        }

        public string FontFamily { get; }

        public Typeface GetTypeface(FontAttributes attribute)
        {
            // Returns null when no typeface has been stored for this attribute yet.
            return faces.FirstOrDefault(f => f.Attribute == attribute)?.TypeFace;
        }

        public void SetAttributeTypeface(FontAttributes attribute, Typeface typeFace)
        {
            var face = faces.FirstOrDefault(f => f.Attribute == attribute);
            if (face == null)
                faces.Add(new FontFaceInfo(this, typeFace) { Attribute = attribute });
            else
                face.TypeFace = typeFace;
        }
    }
}
