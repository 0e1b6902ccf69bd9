/*
 * A tappable image that shows a checked or an empty box according to the two-way bindable
 * IsToggled, swapping the source in a property-changed callback. A bindable Command, when present,
 * is attached to the image through a tap recognizer that is rebuilt whenever Command changes.
 * Tapping only runs the Command and nothing here flips IsToggled, so the command or a binding must
 * change it for the picture to update.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class Checkbox : ContentView
    {
        /// <summary>
        /// Two-way by default, so a value set on the control flows back to the bound source;
        /// OnToggled runs after each real change.
        /// </summary>
        public static Xamarin.Forms.BindableProperty IsToggledProperty = Xamarin.Forms.BindableProperty.Create(
            propertyName: "IsToggled",
            returnType: typeof(bool),
            declaringType: typeof(Checkbox),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnToggled,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

        public bool IsToggled
        {
            get { return (bool) GetValue(IsToggledProperty); }
            set
            {
                // Equal values return early, so the extra change notification is not raised for a
                // set that changes nothing.
                if (IsToggled == value) return;
                SetValue(IsToggledProperty, value);
                OnPropertyChanged(nameof(IsToggled));
            }
        }

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            propertyName: "Command",
            returnType: typeof(ICommand),
            declaringType: typeof(DescriptionView),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set
            {
                if (Equals(Command, value)) return;
                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(Command));
            }
        }

        /// <summary>
        /// Created once and shared by every Checkbox instance.
        /// </summary>
        static ImageSource CheckedImageSource = ImageSource.FromFile("checkbox");
        static ImageSource UncheckedImageSource = ImageSource.FromFile("checkbox_empty");
        /// <summary>
        /// Starts unchecked to match the false default of IsToggled, because OnToggled does not run
        /// for the default value.
        /// </summary>
        private Image img = new Image {Source = UncheckedImageSource};
        public Checkbox()
        {
            Content = img;
        }

        private static void OnToggled(BindableObject bindable, object oldValue, object newValue)
        {
            Checkbox ch = (Checkbox) bindable;
            if (ch.IsToggled)
            {
                ch.img.Source = CheckedImageSource;
            }
            else
            {
                ch.img.Source = UncheckedImageSource;
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == CommandProperty.PropertyName)
            {
                // Clearing first keeps at most one tap recognizer on the image; a null Command
                // leaves the image with no tap handling.
                img.GestureRecognizers.Clear();
                if (Command != null)
                {
                    img.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = Command
                    });
                }
            }
        }

    }
}
