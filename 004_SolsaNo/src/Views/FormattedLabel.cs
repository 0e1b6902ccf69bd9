/*
 * Renders a label whose displayed FormattedText is rebuilt from a plain RawText string by a
 * formatter picked according to Format. Both are bindable properties, and the overridden
 * OnPropertyChanged reformats whenever either of their names is reported, so values set through
 * bindings are also formatted. HighlightColor is handed to the formatter through a
 * LabelParametersDto but does not trigger formatting itself, so it should be set before RawText or
 * Format.
 */
using System;
using System.Runtime.CompilerServices;
using SolsaNo.Helpers.StringFormatters;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class FormattedLabel: Label
    {
        /// <summary>
        /// Null by default, which leaves FormattedText empty until text arrives.
        /// </summary>
        public static readonly BindableProperty RawTextProperty = BindableProperty.Create(propertyName: nameof(RawText), 
            returnType: typeof(string), declaringType: typeof(FormattedLabel), defaultValue: null);

        public static readonly BindableProperty FormatProperty = BindableProperty.Create(
            propertyName: nameof(Format), returnType: typeof(FormatType), declaringType: typeof(FormattedLabel),
            defaultValue: FormatType.None);

        /// <summary>
        /// Plain field rather than a bindable property, so changing it alone never refreshes the
        /// displayed text.
        /// </summary>
        private Color _highlightColor;
        
        public string RawText {
            get { return (string)GetValue(RawTextProperty); }
            set
            {
                // Skips unchanged values so an identical string does not rebuild the formatted
                // output.
                if (String.Equals(RawText, value))
                {
                    return;
                }
                
                SetValue(RawTextProperty, value);
                OnPropertyChanged(nameof(RawText));
            }
        }

        public FormatType Format {
            get { return (FormatType) GetValue(FormatProperty); }
            set
            {
                if (Format == value)
                {
                    return;
                }
                
                SetValue(FormatProperty, value);
                OnPropertyChanged(nameof(Format));
            }
        }

        public Color HighlightColor {
            get { return _highlightColor; }
            set
            {
                if (_highlightColor == value)
                {
                    return;
                }
                
                _highlightColor = value;
                OnPropertyChanged(nameof(HighlightColor));
            }
        }

        private void FormatText()
        {
            // With no text or no format, earlier formatted output is cleared.
            if (RawText == null || Format == FormatType.None)
            {
                FormattedText = null;
                return;
            }

            // The formatter receives the highlight colour as it is at this moment.
            var formatter = StringFormatterFactory.Create(Format, CreateLabelParams());
            FormattedString formattedText = formatter.FormatText(RawText);
            FormattedText = formattedText;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // HighlightColor is deliberately absent here, so a colour change only takes effect on
            // the next text or format change.
            if (propertyName == RawTextProperty.PropertyName || propertyName == FormatProperty.PropertyName)
            {
                FormatText();
            }
        }

        private LabelParametersDto CreateLabelParams()
        {
            var result = new LabelParametersDto()
            {
                HighlightColor = HighlightColor
            };
            return result;
        }
    }
}
