/*
 * Renders the shared AutoCompleteTextView as an AppCompat AutoCompleteTextView and keeps the text
 * in sync both ways. OnElementChanged creates the native view once, fills its suggestion adapter
 * from ItemsSource, and copies the hint and text. Typing pushes the native text into Element.Text.
 * OnElementPropertyChanged pushes ItemsSource, Placeholder and Text changes back down. Dispose
 * detaches the text handler once.
 */
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Runtime;
using Android.Widget;
using SolsaNo.Droid.Views;
using SolsaNo.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidX.AppCompat.Widget;
using AutoCompleteTextView = SolsaNo.Views.AutoCompleteTextView;

[assembly: ExportRenderer(typeof(AutoCompleteTextView), typeof(AutoCompleteTextViewRenderer))]
namespace SolsaNo.Droid.Views
{
    [Preserve(AllMembers = true)]
    public class AutoCompleteTextViewRenderer : ViewRenderer<AutoCompleteTextView, AppCompatAutoCompleteTextView>
    {
        AppCompatAutoCompleteTextView textView;
        bool _disposed;

        public AutoCompleteTextViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AutoCompleteTextView> e)
        {
            base.OnElementChanged(e);

            // The native view is built only on the first attach; a later element reuses the same
            // textView.
            if (Control == null && textView == null)
            {
                textView = new AppCompatAutoCompleteTextView(Context);
                
                textView.InputType = InputTypes.ClassText | InputTypes.TextFlagCapWords;
                SetNativeControl(textView);
                // This must follow the textView assignment, because ApplyItemsSource sets the
                // adapter on it.
                ApplyItemsSource();
                
                textView.Hint = Element.Placeholder;
                textView.Text = Element.Text;
            }

            if (e.OldElement != null)
            {
                textView.TextChanged -= OnTextChanged;
            }

            if (e.NewElement != null)
            {
                textView.TextChanged += OnTextChanged;
            }
        }

        void OnTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            Element.Text = textView.Text;
        }

        void ApplyItemsSource()
        {
            if (Element?.ItemsSource != null)
            {
                var adapter = new ArrayAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, Element.ItemsSource.ToList());
                textView.Adapter = adapter;

                // The drop-down opens only when there are suggestions and the first one differs
                // from the current text. For example, suggestions ["Paris"] with text "Paris" stay
                // closed.
                if (adapter.Count > 0 && adapter.GetItem(0).ToString() != Element.Text)
                    textView.ShowDropDown();
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == AutoCompleteTextView.ItemsSourceProperty.PropertyName)
            {
                ApplyItemsSource();
            }
            else if (e.PropertyName == Entry.PlaceholderProperty.PropertyName)
            {
                textView.Hint = Element.Placeholder;
            }
            else if (e.PropertyName == Entry.TextProperty.PropertyName)
            {
                // Comparing first avoids re-setting identical text. Re-setting it would fire
                // TextChanged and write the same value back into Element.
                if (textView.Text != Element.Text)
                    textView.Text = Element.Text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated Dispose calls do nothing after the first.
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            if (disposing)
            {
                if (Control != null)
                {
                    Control.TextChanged -= OnTextChanged;
                }
            }

            base.Dispose(disposing);
        }
    }
}
