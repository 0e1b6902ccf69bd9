/*
 * Shows a centered image above a centered text label, both driven by the bindable Name: setting it
 * writes the label text and picks an image resource named from its first letter. Command and
 * CommandParameter are bindable too. Whenever either changes, the OnPropertyChanged override
 * copies them onto the view's tap recognizer, so a tap on the stack runs the current command with
 * the current parameter.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class OilHomeAttributeView : StackLayout
    {
        private Image attributeView;
        private Label label;
        public static readonly BindableProperty NameProperty =
           BindableProperty.Create(nameof(Name),
                                   typeof(string),
                                   typeof(OilHomeAttributeView));

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set
            {
                // Ordinal comparison skips unchanged text; the parameterless OnPropertyChanged()
                // receives the caller name "Name", which matches NameProperty.PropertyName, so the
                // override below refreshes the label and image.
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;

                SetValue(NameProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty CommandProperty =
           BindableProperty.Create(nameof(Command),
                                   typeof(Command),
                                   typeof(OilHomeAttributeView));
        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set
            {
                // object.Equals counts two nulls as equal, so assigning null to an empty command
                // raises nothing.
                if (object.Equals(Command, value))
                    return;

                SetValue(CommandProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty CommandParameterProperty =
           BindableProperty.Create(nameof(CommandParameter),
                                   typeof(object),
                                   typeof(OilHomeAttributeView));
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set
            {
                if (object.Equals(CommandParameter, value))
                    return;

                SetValue(CommandParameterProperty, value);
                OnPropertyChanged();
            }
        }

        TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();

        public OilHomeAttributeView()
        {
            attributeView = new Image();
            label = new Label();

            this.attributeView.Margin = 0;
            // Only iOS gets the 12-point label; other platforms keep the Label default size.
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.label.FontSize = 12;
            }

            this.attributeView.HorizontalOptions = LayoutOptions.Center;
            this.label.HorizontalOptions = LayoutOptions.Center;

            Children.Add(attributeView);
            Children.Add(label);

            // Both properties are still unset here, so the recognizer starts with their defaults;
            // values assigned later reach it through OnPropertyChanged.
            tapGestureRecognizer.Command = Command;
            tapGestureRecognizer.CommandParameter = CommandParameter;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Bindings call SetValue directly, and that change also lands here, so updates reach
            // the children without going through the CLR setters.
            if (propertyName == NameProperty.PropertyName)
            {
                this.label.Text = this.Name;
                if (!String.IsNullOrWhiteSpace(this.Name))
                {
                    // Name "Heat" gives source "circle_h" from its lowercased first letter; a
                    // null, empty or whitespace name clears the image instead.
                    this.attributeView.Source = $"circle_{Name[0].ToString().ToLower()}";
                }
                else
                {
                    this.attributeView.Source = String.Empty;
                }
            }
            else if (propertyName == CommandProperty.PropertyName || propertyName == CommandParameterProperty.PropertyName)
            {
                attributeView.Command = tapGestureRecognizer.Command = Command;
                attributeView.CommandParameter = tapGestureRecognizer.CommandParameter = CommandParameter;
            }
        }
    }
}
