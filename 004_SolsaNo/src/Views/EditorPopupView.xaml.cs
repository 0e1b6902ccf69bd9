/*
 * A popup page with a header label, a text editor and save and cancel buttons, configured through
 * four bindable properties. The OnPropertyChanged override copies each property's new value onto
 * its control: the commands onto the buttons, the title onto the label and Text into the editor.
 * Text also flows back the other way, because every keystroke in the editor is written into Text.
 * A shared textChanging flag keeps these two directions from calling each other back and forth.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    public partial class EditorPopupView : PopupPage
    {
        #region Binding Properties
        public static readonly BindableProperty SaveCommandProperty =
            BindableProperty.Create(nameof(SaveCommand), typeof(ICommand), typeof(EditorPopupView), null, BindingMode.OneWay);

        public static readonly BindableProperty CancelCommandProperty =
             BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(EditorPopupView), null, BindingMode.OneWay);

        public static readonly BindableProperty HeaderTitleProperty =
             BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(EditorPopupView), null, BindingMode.OneWay);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(EditorPopupView), null, BindingMode.OneWay);
        #endregion

        #region Variables
        /// <summary>
        /// True while text is being copied between the editor and Text in either direction. The
        /// change event this copy raises on the other side then returns early instead of copying
        /// the value back.
        /// </summary>
        private bool textChanging;
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the button itself, so callers can change its appearance as well as its command.
        /// </summary>
        public Button SaveButton
        {
            get
            {
                return saveButton;
            }
        }

        public Button CancelButton
        {
            get
            {
                return cancelButton;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return (ICommand)GetValue(SaveCommandProperty);
            }
            set
            {
                // Static object.Equals also handles null on either side, so setting null twice is
                // a no-op.
                if (Equals(SaveCommand, value))
                    return;

                SetValue(SaveCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return (ICommand)GetValue(CancelCommandProperty);
            }
            set
            {
                if (Equals(CancelCommand, value))
                    return;

                SetValue(CancelCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public string HeaderTitle
        {
            get
            {
                return (string)GetValue(HeaderTitleProperty);
            }
            set
            {
                if (string.Equals(HeaderTitle, value, StringComparison.Ordinal))
                    return;

                SetValue(HeaderTitleProperty, value);
                OnPropertyChanged();
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }
        #endregion

        public EditorPopupView()
        {
            InitializeComponent();

            // Capitalizes the first letter of each sentence on the on-screen keyboard.
            instructionEditor.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeSentence);
            instructionEditor.TextChanged += InstructionEditor_TextChanged;
        }

        void InstructionEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The editor's text was just set from Text, so it must not be written back.
            if (textChanging)
                return;

            textChanging = true;

            // This assignment reaches OnPropertyChanged with the Text name. That branch sees the
            // flag still set and leaves the editor untouched.
            Text = e.NewTextValue;

            textChanging = false;
        }

        /// <summary>
        /// The base call runs first so bound listeners see the change. The value is then mirrored
        /// onto the matching child control; for example, setting HeaderTitle to "Notes" sets
        /// headerLabel.Text to "Notes". Names that are none of the four properties only reach the
        /// base call.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == SaveCommandProperty.PropertyName)
            {
                saveButton.Command = SaveCommand;
                return;
            }
            else if (propertyName == CancelCommandProperty.PropertyName)
            {
                cancelButton.Command = CancelCommand;
                return;
            }
            else if (propertyName == HeaderTitleProperty.PropertyName)
            {
                headerLabel.Text = HeaderTitle;
                return;
            }
            else if (propertyName == TextProperty.PropertyName)
            {
                // The change came from the editor itself, which already shows this text.
                if (textChanging)
                    return;

                textChanging = true;

                // A null Text is passed straight to the editor as its text.
                instructionEditor.Text = Text;

                textChanging = false;
            }
        }
    }
}
