/*
 * Native side of the "SolsaNo.LineSpacingEffect" effect. It applies the shared LineSpacingEffect's
 * Value as extra line spacing, in dp, on a native TextView, and reapplies it whenever the effect's
 * properties change.
 */
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using ATextView = Android.Widget.TextView;
using AUnidades = Android.Util;

[assembly: ResolutionGroupName("SolsaNo")]
[assembly: ExportEffect(typeof(SolsaNo.Droid.Effects.AndroidLineSpacingEffect), "LineSpacingEffect")]
namespace SolsaNo.Droid.Effects
{
    [Preserve(AllMembers = true)]
    class AndroidLineSpacingEffect : PlatformEffect
    {
        ATextView label;
        SolsaNo.Effects.LineSpacingEffect effect;

        protected override void OnAttached()
        {
            // This assumes the element carries a LineSpacingEffect. Otherwise effect is null and
            // the subscription on the next line throws.
            effect = (SolsaNo.Effects.LineSpacingEffect)Element.Effects.FirstOrDefault(e => e is SolsaNo.Effects.LineSpacingEffect);
            effect.PropertyChanged += Effect_PropertyChanged;
            // Controls that are not TextViews leave label null, which makes updates a no-op.
            label = Control as ATextView;
            UpdateLineSpacing();
        }

        /// <summary>
        /// The added spacing is Value dp converted with the system display metrics; for example, 4
        /// at density 2 adds 8px. The multiplier is TextSize divided by the font's line height, for
        /// example 30 / 35 ≈ 0.857.
        /// </summary>
        private void UpdateLineSpacing()
        {
            if (label != null)
            {
                // Controle de espa√ßamento do label
                label.SetLineSpacing(
                    AUnidades.TypedValue.ApplyDimension(AUnidades.ComplexUnitType.Dip, (float)effect.Value,
                        Android.Content.Res.Resources.System.DisplayMetrics),
                    label.TextSize / label.Paint.FontSpacing);
            }
        }

        void Effect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateLineSpacing();
        }

        /// <summary>
        /// Only the subscription is removed; spacing already applied to the label is not reset.
        /// </summary>
        protected override void OnDetached()
        {
            effect.PropertyChanged -= Effect_PropertyChanged;
        }
    }
}
