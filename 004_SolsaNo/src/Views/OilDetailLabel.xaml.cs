/*
 * Grid-based label that, when tapped, publishes a ShowOilMessage through the shared Messenger
 * carrying itself and its BindingContext. Its SkiaSharp paint handler draws a white frame with
 * radius 10, using a border color taken from application resources.
 */
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OilDetailLabel : Grid
    {
        public OilDetailLabel()
        {
            InitializeComponent();

            var tap = new TapGestureRecognizer
            {
                Command = TappedCommand
            };

            GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Each read returns a new Command, and the constructor reads it once for the tap
        /// recognizer.
        /// </summary>
        public ICommand TappedCommand => new Command(() =>
        {
            // BindingContext is read at tap time, so it reflects the current binding.
            Messenger.Instance.Publish(new ShowOilMessage(this, BindingContext));
        });

        void OnPainting(object sender, SKPaintSurfaceEventArgs e) 
        {
            SkiaHelper.DrawFrame(e, new FrameParameters
            {
                BorderColor = (Color)Application.Current.Resources["ClearButtonBorderColor"],
                BackgroundColor = Color.White,
                Radius = 10
            });
        }
    }
}
