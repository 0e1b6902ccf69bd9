/*
 * Tutorial base page whose XAML child content is routed to ViewContent, which appends each newly
 * set view to baseLayout; ShowWaveBackground only toggles the wave background's visibility.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Tutorial
{
    [ContentProperty(nameof(ViewContent))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
	{
        private View _content;
        public View ViewContent
        {
            get { return _content; }
            set
            {
                // Skipping equal values keeps the same view from being added to baseLayout twice
                // in a row.
                if (object.Equals(_content, value))
                {
                    return;
                }

                _content = value;
                OnPropertyChanged(nameof(ViewContent));

                baseLayout.Children.Add(_content);
            }
        }

        public bool ShowWaveBackground
        {
            set { waveBackground.IsVisible = value; }
        }

        public BasePage ()
		{
			InitializeComponent ();
		}
	}
}
