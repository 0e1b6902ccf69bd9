using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(SolsaNo.Droid.Effects.AndroidNinePatchEffect), "NinePatchEffect")]
namespace SolsaNo.Droid.Effects
{
    partial class AndroidNinePatchEffect
    {
        SolsaNo.Effects.NinePatchEffect effect;

        /// <summary>
        /// Sets the drawable named Image (a .9.png carries its own stretch areas) as the background
        /// and pads the content by ContentInsets; redone when the effect changes.
        /// </summary>
        protected override void OnAttached()
        {
            effect = (SolsaNo.Effects.NinePatchEffect)Element.Effects.FirstOrDefault(e => e is SolsaNo.Effects.NinePatchEffect);
            effect.PropertyChanged += (s, e) => UpdateBackground();
            UpdateBackground();
        }

        void UpdateBackground()
        {
            var view = Control ?? Container;
            var context = view.Context;
            var id = context.Resources.GetIdentifier(effect.Image, "drawable", context.PackageName);
            if (id == 0)
                return;

            view.Background = context.GetDrawable(id);
            var insets = effect.ContentInsets;
            view.SetPadding((int)context.ToPixels(insets.Left), (int)context.ToPixels(insets.Top),
                (int)context.ToPixels(insets.Right), (int)context.ToPixels(insets.Bottom));
        }
    }
}
