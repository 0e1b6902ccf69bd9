/*
 * Registered for every Page, this renderer acts only on SolsaNo ContentPage instances. It rebuilds
 * their toolbar so the first item is moved to the end. It rebuilds again whenever the page's item
 * collection changes, and unhooks that listener on element swap and on dispose.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Runtime;
using SolsaNo.Droid.CustomRenderers;
using SolsaNo.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using APageRenderer = Xamarin.Forms.Platform.Android.PageRenderer;

[assembly: ExportRenderer(typeof(Page), typeof(ExtendedPageRenderer))]
namespace SolsaNo.Droid.CustomRenderers
{
    [Preserve(AllMembers = true)]
    public class ExtendedPageRenderer : APageRenderer
    {
        public ExtendedPageRenderer(Context context) : base(context) { }



        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                var cancel = Element.ToolbarItems.Where(x => x.Priority > 0 && x.Text == "Cancel").FirstOrDefault();
            }

            // Detaches from the previous page so an old page no longer drives this renderer.
            if (e.OldElement is SolsaNo.Pages.Base.ContentPage oldPage)
                oldPage.ToolbarItems.CollectionChanged -= ToolbarItems_CollectionChanged;
            if (Element is SolsaNo.Pages.Base.ContentPage pageProto)
            {
                // Builds the initial toolbar before subscribing, so the list is in its rotated
                // order from the start.
                ToolbarItemsAddRange(pageProto.ToolbarItems);
                pageProto.ToolbarItems.CollectionChanged += ToolbarItems_CollectionChanged;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element is SolsaNo.Pages.Base.ContentPage page)
                page.ToolbarItems.CollectionChanged -= ToolbarItems_CollectionChanged;
            base.Dispose(disposing);
        }

        void ToolbarItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Element is SolsaNo.Pages.Base.ContentPage page)
            {
                // Each change triggers a full rebuild, run on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ToolbarItemsAddRange(page.ToolbarItems);
                });
            }
        }

        /// <summary>
        /// Clears the element's toolbar, then adds items 1 through n−1 in order and item 0 last.
        /// For example, [A, B, C] becomes [B, C, A]. A single item stays as it is, and an empty
        /// source leaves the toolbar empty.
        /// </summary>
        private void ToolbarItemsAddRange(IEnumerable<ToolbarItem> toolbarItems)
        {
            Element.ToolbarItems.Clear();
            // The snapshot lets the loop index the items by position.
            var toolbarItemsList = toolbarItems.ToList();
            if (toolbarItemsList.Count > 0)
            {
                if (toolbarItemsList.Count > 1)
                {
                    //Navbar com sub menu
                    for (int i = 1; i < toolbarItemsList.Count; i++)
                    {
                        Element.ToolbarItems.Add(toolbarItemsList[i]);
                    }
                }
                Element.ToolbarItems.Add(toolbarItemsList[0]);
            }

        }
    }
}
