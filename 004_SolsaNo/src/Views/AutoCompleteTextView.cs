using System.Collections.Generic;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Entry that offers ItemsSource as suggestions; the Android renderer shows them in a drop-down.
    /// </summary>
    public class AutoCompleteTextView : Entry
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<string>), typeof(AutoCompleteTextView));

        public IEnumerable<string> ItemsSource
        {
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }
}
