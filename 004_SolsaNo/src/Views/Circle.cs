/*
 * A view that carries fill colour, stroke colour and width, and label text, colour and size as
 * one-way bindable properties, with no drawing code of its own. Each setter returns early on an
 * equal value; otherwise it stores the value with SetValue and then raises a change notification
 * for that property name.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class Circle : View
    {
        /// <summary>
        /// Defaults to Color.Default, the framework's value for a colour that has not been set, as
        /// StrokeColor and TextColor do.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(
            propertyName: "Color",
            returnType: typeof(Color),
            declaringType: typeof(Circle),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color Color
        {
            get { return (Color) GetValue(ColorProperty); }
            set
            {
                // Color is a struct compared by its components, so assigning a colour equal to the
                // current one changes nothing.
                if (Color == value) return;
                SetValue(ColorProperty, value);
                OnPropertyChanged(nameof(Color));
            }
        }

        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(
            propertyName: "StrokeColor",
            returnType: typeof(Color),
            declaringType: typeof(Circle),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color StrokeColor
        {
            get { return (Color) GetValue(StrokeColorProperty); }
            set
            {
                if (StrokeColor == value) return;
                SetValue(StrokeColorProperty, value);
                OnPropertyChanged(nameof(StrokeColor));
            }
        }

        /// <summary>
        /// With the 0.0 default, the stroke has no width until one is set.
        /// </summary>
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(
            propertyName: "StrokeWidth",
            returnType: typeof(double),
            declaringType: typeof(Circle),
            defaultValue: 0.0d,
            defaultBindingMode: BindingMode.OneWay);

        public double StrokeWidth
        {
            get { return (double) GetValue(StrokeWidthProperty); }
            set
            {
                // Exact double comparison: a value that differs only by rounding still counts as a
                // change, and NaN never equals itself, so assigning NaN always passes this guard.
                if (StrokeWidth == value) return;
                SetValue(StrokeWidthProperty, value);
                OnPropertyChanged(nameof(StrokeWidth));
            }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            propertyName: "Text",
            returnType: typeof(string),
            declaringType: typeof(OilAttributeView),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set
            {
                // Ordinal comparison treats two nulls as equal and compares character by
                // character, ignoring culture, so "a" and "A" count as different.
                if (string.Equals(Text, value, StringComparison.Ordinal)) return;
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            propertyName: "TextColor",
            returnType: typeof(Color),
            declaringType: typeof(OilAttributeView),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color TextColor
        {
            get { return (Color) GetValue(TextColorProperty); }
            set
            {
                if (TextColor == value) return;
                SetValue(TextColorProperty, value);
                OnPropertyChanged(nameof(TextColor));
            }
        }

        /// <summary>
        /// Defaults to 12.0 when no size is set or bound.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            propertyName: "FontSize",
            returnType: typeof(double),
            declaringType: typeof(OilAttributeView),
            defaultValue: 12.0d,
            defaultBindingMode: BindingMode.OneWay);

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set
            {
                // Same exact double comparison as StrokeWidth.
                if (FontSize == value) return;
                SetValue(FontSizeProperty, value);
                OnPropertyChanged(nameof(FontSize));
            }
        }
    }
}
