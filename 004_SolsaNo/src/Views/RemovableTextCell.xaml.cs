/*
 * A list cell that shows a string in a label and runs one command from both a tap gesture and a
 * button. Its two bindable properties reach those child controls through the OnPropertyChanged
 * override, which copies each new value across. The constructor does the first copy, after
 * InitializeComponent has created the controls.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemovableTextCell : ViewCell
    {
        public new static BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(RemovableTextCell), default(string), BindingMode.TwoWay);

        public string Text {
            get => (string) GetValue(TextProperty);
            set
            {
                // Returning early when the value is unchanged skips both SetValue and the refresh
                // of the child controls.
                if (Equals(Text, value))
                    return;
                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        public new static BindableProperty RemoveCommandProperty = BindableProperty.Create(nameof(RemoveCommand),
            typeof(Command), typeof(RemovableTextCell), default(Command), BindingMode.TwoWay
        );

        public Command RemoveCommand {
            get => (Command) GetValue(RemoveCommandProperty);
            set
            {
                if (Equals(RemoveCommand, value))
                    return;
                SetValue(RemoveCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public RemovableTextCell()
        {
            InitializeComponent();
            // This must come after InitializeComponent, since lblTxt and the other named controls
            // exist only once the XAML has loaded. At this point Text still holds its null
            // default.
            lblTxt.Text = Text;
            tapGestureRecognizer.Command = RemoveCommand;
            xButton.Command = RemoveCommand;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Matching on the registered property name routes both the change raised by SetValue
            // and the setter's own call to the same refresh.
            if (propertyName == TextProperty.PropertyName)
            {
                lblTxt.Text = Text;
            }
            else if (propertyName == RemoveCommandProperty.PropertyName)
            {
                // Both controls get the same command, so the tap gesture and the button run
                // identical removal logic.
                tapGestureRecognizer.Command = RemoveCommand;
                xButton.Command = RemoveCommand;
            }
        }
    }
}
