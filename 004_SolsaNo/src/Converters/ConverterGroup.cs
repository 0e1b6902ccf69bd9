/*
 * Chains value converters into one binding converter; an empty group returns the value unchanged
 * in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace SolsaNo.Converters
{
    /// <summary>
    /// Runs a value through its converters in order, each taking the previous one's result.
    /// </summary>
    public class ConverterGroup : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            foreach (var converter in this)
                value = converter.Convert(value, targetType, parameter, culture);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Runs in reverse so it undoes the forward chain: with [A, B], Convert gives B(A(v))
            // and ConvertBack gives A.Back(B.Back(v)). Each step gets the same targetType and
            // parameter.
            for (int i = Count - 1; i >= 0; i--)
                value = this[i].ConvertBack(value, targetType, parameter, culture);
            return value;
        }
    }
}
