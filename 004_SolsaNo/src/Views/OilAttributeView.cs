/*
 * Draws a circular view that sets its own size from a Size value and passes taps to a bound
 * Command. Changes to Size, Command or CommandParameter all go through OnPropertyChanged. A Size
 * change reapplies fixed dimensions and font size. A command change detaches the shared tap
 * recognizer and re-attaches it when a Command is set.
 */
using System;
using Xamarin.Forms;
namespace SolsaNo.Views
{
    public class OilAttributeView : Circle
    {
        /// <summary>
        /// Defaults to Normal, so a view with no Size set is 22 by 22 with font size 12.
        /// </summary>
        public static readonly BindableProperty SizeProperty = BindableProperty.Create("Size", typeof(OilAttributeSize), typeof(OilAttributeView), OilAttributeSize.Normal, BindingMode.TwoWay, null, null, null, null, null);

        public OilAttributeSize Size
        {
            get => (OilAttributeSize)GetValue(SizeProperty);
            set
            {
                // Returns early on an equal value, so no change notification is raised.
                if (Size == value) return;

                SetValue(SizeProperty, value);
                // With no argument, the caller member name "Size" is passed, which matches
                // SizeProperty.PropertyName and so reaches ApplySize.
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(Command), typeof(ObsoleteAttribute), null, BindingMode.TwoWay, null, null, null, null, null);

        public Command Command
        {
            get => (Command)GetValue(CommandProperty);
            set
            {
                if (Equals(Command, value)) return;
                SetValue(CommandProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(OilAttributeView), null, BindingMode.TwoWay, null, null, null, null, null);

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set
            {
                if (Equals(CommandParameter, value)) return;
                SetValue(CommandParameterProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One recognizer instance is reused and removed before any re-add, so GestureRecognizers
        /// holds at most one copy.
        /// </summary>
        TapGestureRecognizer tapGestureRecognizer;

        public OilAttributeView()
        {
            HorizontalOptions = LayoutOptions.Start;
            VerticalOptions = LayoutOptions.Center;

            tapGestureRecognizer = new TapGestureRecognizer();

            // The recognizer is attached here only if a command is already set; otherwise
            // attaching waits for OnPropertyChanged.
            if (Command != null)
            {
                tapGestureRecognizer.Command = Command;
                tapGestureRecognizer.CommandParameter = CommandParameter;
                GestureRecognizers.Add(tapGestureRecognizer);
            }

            ApplySize();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == SizeProperty.PropertyName)
            {
                ApplySize();
            }

            // A change to either command property rebuilds the attachment, so the recognizer
            // carries the current command and parameter.
            if (propertyName == CommandProperty.PropertyName
                || propertyName == CommandParameterProperty.PropertyName)
            {
                // Remove previous gesture recognizer
                GestureRecognizers.Remove(tapGestureRecognizer);

                // While Command is null, the recognizer stays detached and taps do nothing.
                if (Command != null)
                {
                    tapGestureRecognizer.Command = Command;
                    tapGestureRecognizer.CommandParameter = CommandParameter;
                    GestureRecognizers.Add(tapGestureRecognizer);
                }
            }
        }

        private void ApplySize()
        {
            // Sizes other than Normal and Small leave the previous dimensions unchanged.
            if (Size == OilAttributeSize.Normal)
            {
                HeightRequest = 22;
                WidthRequest = 22;
                FontSize = 12;
            }
            else if (Size == OilAttributeSize.Small)
            {
                HeightRequest = 10;
                WidthRequest = 10;
                FontSize = 7;
            }
        }
    }
}
