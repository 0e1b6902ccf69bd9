/*
 * One-way converter that yields true when a value counts as present: a list with items, a
 * non-empty string, or any other object that is not null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.Converters
{
    class NullVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Lists are checked first, so an empty list gives false even though it is not null.
            if(value is IList)
            {
                var list = value as IList;
                return list != null && list.Count > 0;
            }
            else if(value is string)
            {
                return !string.IsNullOrEmpty(value as string);
            }
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
