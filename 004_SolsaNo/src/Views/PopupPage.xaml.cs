/*
 * A popup page that places its XAML child content inside an inner dialog element and exposes a
 * bindable dialog height; both setters skip unchanged values.
 */
using Xamarin.Forms;

namespace SolsaNo.Views
{
    [ContentProperty(nameof(DialogContent))]
	public partial class PopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public static readonly BindableProperty DialogHeightProperty = BindableProperty.Create(nameof(DialogHeight), typeof(double), typeof(PopupPage), default(double));
        public double DialogHeight
        {
            get => (double)GetValue(DialogHeightProperty);
            set
            {
                if (DialogHeight == value)
                {
                    return;
                }

                SetValue(DialogHeightProperty, value);
                OnPropertyChanged(nameof(DialogHeight));
            }
        }

        public PopupPage()
        {
            // Must run first, because DialogContent reads and writes the dialog field that this
            // call assigns.
            InitializeComponent();
        }

        public View DialogContent
        {
            get => dialog.Content;
            set
            {
                // The Equals check stops a repeated value from raising a second change
                // notification.
                if (Equals(DialogContent, value))
                {
                    return;
                }

                dialog.Content = value;
                OnPropertyChanged(nameof(DialogContent));
            }
        }
    }
}
