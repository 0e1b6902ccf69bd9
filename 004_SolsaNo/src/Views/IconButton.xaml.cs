/*
 * Turns a Label into a tappable icon: the constructor attaches a tap recognizer that runs the
 * bound Command, if any, when CanExecute(null) allows it, and sets the "fontawesome" font family
 * for the text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    internal class IconButton : Label
    {
        public static BindableProperty CommandProperty = BindableProperty.Create(
            "Command", typeof(Command), typeof(IconButton), null, BindingMode.OneWay, 
            null, OnCommandPropertyChanged);

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set
            {
                // Reassigning the same command returns early, so neither SetValue nor the extra
                // PropertyChanged runs.
                if (Equals(Command, value))
                {
                    return;
                }

                SetValue(CommandProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        private TapGestureRecognizer tgr = new TapGestureRecognizer();

        public IconButton()
        {
            GestureRecognizers.Add(tgr);
            tgr.Tapped += (sender, e) =>
            {
                // Taps do nothing while Command is null, and Execute always receives a null
                // parameter.
                if (Command != null && Command.CanExecute(null))
                {
                    Command.Execute(null);
                }
            };

            FontFamily = "fontawesome";
        }

    }
}
