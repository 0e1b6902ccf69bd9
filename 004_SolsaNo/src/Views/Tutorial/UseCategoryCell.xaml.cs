/*
 * Draws a rounded frame on a Skia canvas in this list cell, coloured by the bound top-level use
 * category's border hex.
 */
using SolsaNo.Helpers;
using SolsaNo.Models;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UseCategoryCell : ViewCell
    {
        public UseCategoryCell()
        {
            InitializeComponent();
        }

        void OnPainting(object sender, SKPaintSurfaceEventArgs e)
        {           
            var holder = BindingContext as CellHolder<TopLevelUseCategory>;
            // Skips painting if the binding context is missing or of another type.
            if (holder == null)
            {
                return;
            }

            // Stroke width and radius are fixed, so only the colour differs between items.
            e.DrawFrame(new FrameParameters
            {
                StrokeWidth = 5,
                Radius = 10,
                BorderColor = Color.FromHex(holder.Value.BorderColorHex)
            });            
        }
    }
}
