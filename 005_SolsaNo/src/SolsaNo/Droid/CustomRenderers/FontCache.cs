/*
 * Keeps one shared list of font-family entries, each holding Android typefaces per font attribute,
 * loaded from an app asset named after the family plus ".ttf" through the current activity's
 * assets. Lookups go through the indexer; both AddItem overloads reuse an existing entry for the
 * same family instead of adding a duplicate. GetTypeFaceForFontFamily is the combined entry point:
 * it looks up, optionally adds, then returns the typeface for the requested attribute.
 */
using Android.Graphics;
using SolsaNo;
using SolsaNo.Droid.CustomRenderers;
using Plugin.CurrentActivity;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SolsaNo.Droid.CustomRenderers
{
    public class FontCache
    {
        /// <summary>
        /// Created lazily on first access to Instance and then reused.
        /// </summary>
        private static FontCache _instance;
        public static FontCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FontCache();
                }

                return _instance;
            }
        }

        protected FontCache() { }

        List<FontTypefaceCacheItem> _items = new List<FontTypefaceCacheItem>();
        public List<FontTypefaceCacheItem> Items { get { return _items; } }

        /// <summary>
        /// Matches the family name exactly and returns the first entry found; a null or empty name
        /// yields null.
        /// </summary>
        public FontTypefaceCacheItem this[string fontFamily]
        {
            get
            {
                if (!string.IsNullOrEmpty(fontFamily))
                    return _items.FirstOrDefault(i => i.FontFamily == fontFamily);

                return null;
            }
        }

        /// <summary>
        /// A null item or empty family comes back unchanged. When the family is already cached, the
        /// passed item is dropped, the existing entry is returned, and its typefaces are left as
        /// they were.
        /// </summary>
        public FontTypefaceCacheItem AddItem(FontTypefaceCacheItem item, FontAttributes attribute)
        {
            if ((item == null) || (string.IsNullOrEmpty(item.FontFamily)))
                return item;

            string fontFamily = item.FontFamily;
            FontTypefaceCacheItem existingItem = this[fontFamily];
            if (existingItem == null)
            {
                Typeface typeFace = Typeface.CreateFromAsset(CrossCurrentActivity.Current.Activity.Assets, string.Format("{0}.ttf", fontFamily));
                item.SetAttributeTypeface(attribute, typeFace);
                _items.Add(item);
            }

            return existingItem != null ? existingItem : item;
        }

        /// <summary>
        /// Fills in the attribute on a reused entry: if "Foo" is cached for Bold only and Italic is
        /// requested, the inner call returns the cached entry, and this loads Foo.ttf for Italic.
        /// </summary>
        public FontTypefaceCacheItem AddItem(string fontFamily, FontAttributes attribute)
        {
            if (string.IsNullOrEmpty(fontFamily))
                return null;

            FontTypefaceCacheItem item = AddItem(new FontTypefaceCacheItem(fontFamily), attribute);
            if (item != null)
            {
                if (item.GetTypeface(attribute) == null)
                {
                    Typeface typeFace = Typeface.CreateFromAsset(CrossCurrentActivity.Current.Activity.Assets, string.Format("{0}.ttf", fontFamily));
                    item.SetAttributeTypeface(attribute, typeFace);
                }
            }

            return item;

        }

        public bool RemoveItem(FontTypefaceCacheItem item)
        {
            return _items.Remove(item);
        }

        /// <summary>
        /// Returns null when the family is not cached and addNewIfNotFound is false.
        /// </summary>
        public Typeface GetTypeFaceForFontFamily(string fontFamily, FontAttributes attribute, bool addNewIfNotFound)
        {
            FontTypefaceCacheItem item = this[fontFamily];
            if (item == null)
            {
                if (addNewIfNotFound)
                    item = AddItem(fontFamily, attribute);
            }

            if (item == null)
                return null;

            return item.GetTypeface(attribute);
        }
    }
}
