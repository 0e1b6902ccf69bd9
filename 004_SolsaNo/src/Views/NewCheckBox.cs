/*
 * Shows one of two embedded SVG resources as a checkbox, chosen by a bindable boolean. Setting
 * IsToggled stores the value through IsToggledProperty, and its change callback OnToggled swaps
 * the image to the on or off graphic.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class NewCheckBox : ContentView
    {
        const string offSvg = "SolsaNo.Resources.CheckOff.svg";
        const string onSvg = "SolsaNo.Resources.CheckOn.svg";
        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set
            {
                // Returns early when the value is unchanged, so repeated sets store and notify
                // nothing.
                if (IsToggled == value) return;
                SetValue(IsToggledProperty, value);
                OnPropertyChanged(nameof(IsToggled));
            }
        }
        /// <summary>
        /// Starts on the off graphic because IsToggledProperty defaults to false and its callback
        /// runs only on a change.
        /// </summary>
        public NewCheckBox()
        {
            img = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Source = SvgImageSource.FromResource(offSvg)
            };
            Content = img;
        }
        SvgCachedImage img;
        public static BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(NewCheckBox), false, BindingMode.OneWay, null, OnToggled);
        /// <summary>
        /// Runs after the stored value changes, so reading IsToggled here already gives the new
        /// value.
        /// </summary>
        static void OnToggled(BindableObject bindable, object oldValue, object newValue)
        {
            var novat = (NewCheckBox)bindable;
            if (novat.IsToggled)
            {
                novat.img.Source = SvgImageSource.FromResource(onSvg);
            }
            else
            {
                novat.img.Source = SvgImageSource.FromResource(offSvg);
            }
        }
    }
}
