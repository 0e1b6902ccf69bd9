/*
 * A red circular counter bubble: a RelativeLayout with a red CircleDrawable background holding one
 * centered, bold, white, size-12 TextView. It starts invisible. Setting Text shows the number and
 * makes the badge visible only for positive counts.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using SolsaNo.Droid.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using RelativeLayout = Android.Widget.RelativeLayout;
using View = Android.Views.View;

namespace SolsaNo.Droid.Views
                    {
    [Preserve(AllMembers = true)]
    public class Badge : RelativeLayout
    {
        TextView textView;

        public int Text
        {
            set
            {
                if (textView == null)
                    return;
                textView.Text = value.ToString();
                // Invisible, rather than Gone, keeps the badge's layout space. A count of 0 or a
                // negative count hides the bubble without shifting its neighbours.
                if (value > 0)
                    this.Visibility = Android.Views.ViewStates.Visible;
                else
                    this.Visibility = Android.Views.ViewStates.Invisible;
            }
        }

        public Badge(Context context) : base(context)
        {
            Initialize();
        }

        void Initialize()
        {
            // GenerateViewId gives each badge its own view id.
            this.Id = GenerateViewId();
            this.SetBackground(new CircleDrawable(Color.Red));

            textView = CreateTextView();
            this.AddView(textView);

            this.Visibility = Android.Views.ViewStates.Invisible;
        }

        TextView CreateTextView()
        {
            LayoutParams textLayoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            textLayoutParams.AddRule(LayoutRules.CenterInParent);

            var badgeTextView = new TextView(this.Context)
            {
                LayoutParameters = textLayoutParams,
                Gravity = Android.Views.GravityFlags.Center,
                TextAlignment = Android.Views.TextAlignment.Center,
                TextSize = 12
            };
            badgeTextView.SetTypeface(null, TypefaceStyle.Bold);
            badgeTextView.SetTextColor(Color.White);

            return badgeTextView;
        }
    }
}
