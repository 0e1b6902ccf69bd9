/*
 * Maps a FormatType to its string formatter. Only Highlight is handled, taking its colour from the
 * label parameters; any other value throws ArgumentOutOfRangeException.
 */
using System;
using SolsaNo.Helpers.StringFormatters.Interface;
using SolsaNo.Views;

namespace SolsaNo.Helpers.StringFormatters
{
    public static class StringFormatterFactory
    {
        public static IStringFormatter Create(FormatType formatType, LabelParametersDto labelParameters)
        {
            switch (formatType)
            {
                case FormatType.Highlight:
                    return new HighlightStringFormatter(labelParameters.HighlightColor);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formatType), formatType, "No formatter for this format type.");
            }
        }
    }
}
