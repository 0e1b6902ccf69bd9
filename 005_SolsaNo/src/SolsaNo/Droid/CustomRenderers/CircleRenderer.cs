/*
 * Renders a forms Circle as a native CircleView and forwards later colour and text changes to it.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using ATextView = Android.Widget.TextView;
using SolsaNo.Views;
using SolsaNo.Droid.Views;

[assembly: ExportRenderer(typeof(SolsaNo.Views.Circle), typeof(SolsaNo.Droid.CustomRenderers.CircleRenderer))]

namespace SolsaNo.Droid.CustomRenderers
{
    [Preserve(AllMembers = true)]
    public class CircleRenderer : ViewRenderer<Circle, AView>
    {
        /// <summary>
        /// This stays null until an element is attached, so the property handler returns early
        /// before then.
        /// </summary>
        CircleView circleView;

        public CircleRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Circle> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // A fresh CircleView is built for each new element and becomes the native control.
                circleView = new CircleView(Context, Element);
                SetNativeControl(circleView);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (circleView == null)
                return;
            // A colour change updates the drawable directly. Text, text colour and font size
            // changes all go through SetTextOrImage, which re-reads them from Element.
            if (e.PropertyName == Circle.ColorProperty.PropertyName)
                circleView.circleDrawable.SetColor((int)Element.Color.ToAndroid());
            else if (e.PropertyName == Circle.TextProperty.PropertyName ||
                e.PropertyName == Circle.TextColorProperty.PropertyName ||
                e.PropertyName == Circle.FontSizeProperty.PropertyName)
                circleView.SetTextOrImage(Element);
        }
    }
}
