/*
 * One-way converter that returns the negation of a boolean. Converting back throws.
 */
using System;
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.Converters
{
    class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This unboxing cast throws on null or on any value that is not a bool, rather than
            // returning a fallback.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
