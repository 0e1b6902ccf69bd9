using System.Windows.Input;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// An image that runs Command with CommandParameter when tapped.
    /// </summary>
    public class Image : Xamarin.Forms.Image
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Image), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Image)bindable).OnCommandChanged((ICommand)newValue));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(Image), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Image)bindable).tap.CommandParameter = newValue);

        readonly TapGestureRecognizer tap = new TapGestureRecognizer();

        void OnCommandChanged(ICommand command)
        {
            // The tap is added with the first command, so an image without one leaves taps to its parent.
            tap.Command = command;
            if (!GestureRecognizers.Contains(tap))
                GestureRecognizers.Add(tap);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }
}
