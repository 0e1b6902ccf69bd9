/*
 * Returns true when a bound int is at least the converter parameter. Values that are not ints give
 * false.
 */
using System;
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.Converters
{
    class RangeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool ret = false;
            if (value is int)
            {
                var val = (value as int?) ?? 0;

                // For example, parameter "3" with value 5 gives true. A null parameter counts as
                // 0, and text that is not numeric throws.
                ret = System.Convert.ToInt32(parameter) <= val;
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
