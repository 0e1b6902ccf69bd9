/*
 * Builds the native control once, while Control is null. It applies the keyboard, colors and
 * initial text, then keeps Element.Text and the edit text in step in both directions. The
 * changingText flag marks updates that came from typing, so OnElementPropertyChanged does not
 * write them back into the edit text. Other property changes re-apply the placeholder, keyboard,
 * text color or placeholder color. SetKeyboard reaches the Xamarin.Forms Keyboard-to-InputTypes
 * conversion through reflection.
 */
using System;
using Android.Text;
using Android.Widget;
using SolsaNo.Droid.Views;
using SolsaNo.Views;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.TextField;

[assembly: ExportRenderer(typeof(FloatingEntry), typeof(FloatingEntryRenderer))]
namespace SolsaNo.Droid.Views
{
    /// <summary>
    /// Renders a FloatingEntry as a TextInputLayout wrapping a single-line AppCompatEditText,
    /// giving a hint that floats above the text.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class FloatingEntryRenderer : ViewRenderer<FloatingEntry, TextInputLayout>
    {
        /// <summary>
        /// layout and editText are assigned only inside the first OnElementChanged, and every
        /// property handler below assumes they exist.
        /// </summary>
        TextInputLayout layout;
        AppCompatEditText editText;
        bool changingText;
        public FloatingEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<FloatingEntry> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                layout = new TextInputLayout(Context);
                layout.Hint = this.Element.Placeholder;
                
                editText = new AppCompatEditText(Context);
                editText.SetSingleLine();
                layout.AddView(editText);                
                
                // These calls need editText to exist already, because each one writes to it
                // directly.
                SetKeyboard(Element.Keyboard, Element.IsPassword);
                SetTextColor(Element.TextColor);
                SetPlaceholderColor(Element.PlaceholderColor);
                
                
                
                SetNativeControl(layout);

                editText.TextChanged += (object sender, Android.Text.TextChangedEventArgs args) =>
                {
                    // The Element.Text assignment raises PropertyChanged while the flag is true.
                    // The handler then skips copying the same text back into editText.
                    changingText = true;
                    Element.Text = args.Text.ToString();
                    changingText = false;
                };

                // With initial text, hint animation is turned off, so the hint sits above the
                // preset text without animating.
                if (!String.IsNullOrEmpty(Element.Text))
                {
                    layout.HintAnimationEnabled = false;
                    editText.Text = Element.Text;
                }
                    
            }
        }

        private void SetTextColor(Color textColor)
        {
            // Default is replaced by the "TextColor" application resource, which must exist and be
            // a Color or this throws.
            if (textColor == Color.Default)
                editText.SetTextColor(((Color)Xamarin.Forms.Application.Current.Resources["TextColor"]).ToAndroid());
            else
                editText.SetTextColor(textColor.ToAndroid());
        }

        private void SetPlaceholderColor(Color textColor)
        {
            // A Default placeholder color falls back to the same "TextColor" resource as the text,
            // with the same requirement that it exist and be a Color.
            if(textColor == Color.Default)
                editText.SetHintTextColor(((Color)Xamarin.Forms.Application.Current.Resources["TextColor"]).ToAndroid());
            else
                editText.SetHintTextColor(textColor.ToAndroid());
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Handlers below read values from the sender cast to FloatingEntry rather than from
            // Element.
            var view = (sender as FloatingEntry);

            if (e.PropertyName == FloatingEntry.TextProperty.PropertyName)
            {
                if (!changingText)
                    editText.Text = view.Text;
            }
            else if (e.PropertyName == FloatingEntry.PlaceholderProperty.PropertyName)
            {
                layout.Hint = view.Placeholder;
            }
            else if (e.PropertyName == FloatingEntry.KeyboardProperty.PropertyName)
            {
                SetKeyboard(view.Keyboard, view.IsPassword);
            }
            else if (e.PropertyName == FloatingEntry.TextColorProperty.PropertyName)
            {
                SetTextColor(view.TextColor);
            }
            else if (e.PropertyName == FloatingEntry.PlaceholderColorProperty.PropertyName)
            {
                SetPlaceholderColor(view.PlaceholderColor);
            }
            else if (e.PropertyName == FloatingEntry.IsPasswordProperty.PropertyName)
            {
                SetKeyboard(view.Keyboard, view.IsPassword);
            }
        }

        void SetKeyboard(Keyboard keyboard, bool isPassword)
        {
            // ToInputType is looked up by name in the Xamarin.Forms Android platform assembly,
            // found through BoxRenderer. If the method is not found, the input type is left
            // unchanged.
            var type = Assembly.GetAssembly(typeof(BoxRenderer)).GetType("Xamarin.Forms.Platform.Android.KeyboardExtensions");
            var method = type.GetMethod("ToInputType");
            if (method != null)
            {
                var inputType = (InputTypes)method.Invoke(null, new object[] { keyboard });

                // For a password, the text class and password variation bits are OR-ed onto
                // whatever input type the keyboard produced.
                if (isPassword)
                    inputType = inputType | InputTypes.ClassText | InputTypes.TextVariationPassword;

                editText.InputType = inputType;
            }
        }
    }
}
