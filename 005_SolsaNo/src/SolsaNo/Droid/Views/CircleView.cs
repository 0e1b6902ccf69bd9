/*
 * Draws a Circle element as a round view. The background is a GradientDrawable with a very large
 * corner radius, plus an optional fill and stroke taken from the element. An ImageView and a
 * centered TextView are stacked inside. SetTextOrImage chooses the content: a letter found in its
 * lookup table at font size 7 or 12 shows the matching drawable with padding. Any other text is
 * shown in the element's text color, or in white when that is Default.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolsaNo.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Plugin.CurrentActivity;
using RelativeLayout = Android.Widget.RelativeLayout;
using View = Android.Views.View;

namespace SolsaNo.Droid.Views
{
    public class CircleView : RelativeLayout
    {
        TextView textView;
        ImageView imageView;
        public GradientDrawable circleDrawable { get; set; }
        public CircleView(Context context, Circle Element) : base(context)
        {
            circleDrawable = new GradientDrawable();
            // A radius far larger than half the view size rounds the shape fully, so a square view
            // becomes a circle.
            circleDrawable.SetCornerRadius(10000f);
            if (Element.Color != Xamarin.Forms.Color.Default)
                circleDrawable.SetColor(Element.Color.ToAndroid());
            // A stroke is drawn only when a stroke color is set and the width is non-zero. The
            // width is converted from dp to pixels through the current activity.
            if (Element.StrokeColor != Xamarin.Forms.Color.Default && Element.StrokeWidth != 0)
            {
                var width = (int)CrossCurrentActivity.Current.Activity.ToPixels(Element.StrokeWidth);
                circleDrawable.SetStroke(width, Element.StrokeColor.ToAndroid());
            }

            this.SetBackground(circleDrawable);

            imageView = new ImageView(context);

            var textLayoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            textLayoutParams.AddRule(LayoutRules.CenterInParent);

            textView = new TextView(context)
            {
                LayoutParameters = textLayoutParams,
                Gravity = GravityFlags.Center,
                TextSize = (float)Element.FontSize
            };

            this.AddView(imageView);
            this.AddView(textView);

            SetTextOrImage(Element);
        }

        public void SetTextOrImage(Circle Element)
        {
            Dictionary<string, int> TypesStyleDictionaly = new Dictionary<string, int>{ { "A", Resource.Drawable.a }, { "T", Resource.Drawable.t }, { "I", Resource.Drawable.c_i }, { "N", Resource.Drawable.n }, { "S", Resource.Drawable.s }, { "D", Resource.Drawable.d }, { "P", Resource.Drawable.p } };

            // The null check must come first, because Dictionary.ContainsKey throws on a null key.
            if (Element.Text != null && TypesStyleDictionaly.ContainsKey(Element.Text) && (Element.FontSize == 7 || Element.FontSize == 12))
            {
                imageView.SetImageResource(TypesStyleDictionaly[Element.Text]);
                // Size 12 gets 6 dp of padding on each side and size 7 gets 2.5 dp. For example,
                // "A" at size 7 shows Resource.Drawable.a inset by 2.5 dp.
                var padding = Element.FontSize == 12 ? 6 : 2.5;
                imageView.SetPadding((int)Context.ToPixels(padding), (int)Context.ToPixels(padding), (int)Context.ToPixels(padding), (int)Context.ToPixels(padding));
            }
            else
            {
                textView.Text = Element.Text;
                textView.TextAlignment = Android.Views.TextAlignment.Center;
                if (Element.TextColor != Xamarin.Forms.Color.Default)
                    textView.SetTextColor(Element.TextColor.ToAndroid());
                else
                    textView.SetTextColor(Color.White);
            }

        }


    }
}
