/*
 * Binding converter that returns the first character of a string, upper-cased, for use as a group
 * key. For example, "anna" gives "A". Non-strings, null and empty strings give an empty string.
 * Converting back throws.
 */
using System;
using System.Linq;
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.Converters
{
    class ContactGroupNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var ret = string.Empty;
            var strValue = value as string;
            if (strValue != null && !string.IsNullOrEmpty(strValue))
            {
                // ToUpper follows the current culture, not the culture argument passed to Convert.
                ret = strValue.FirstOrDefault().ToString().ToUpper();
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
