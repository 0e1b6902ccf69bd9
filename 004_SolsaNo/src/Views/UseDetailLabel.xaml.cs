/*
 * A Grid that SkiaSharp paints as a white rounded frame. When tapped, it publishes a
 * ShowUseMessage with the UseCategory taken from its binding context, either directly or through
 * an OilDetailPageModel.UseCategoryViewModel.
 */
using System.Windows.Input;

using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels;
using SolsaNo.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UseDetailLabel : Grid
    {
        public UseDetailLabel()
        {
            InitializeComponent();
            // The getter builds a new Command on every read, so the recognizer keeps the one
            // instance read here.
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = TappedCommand });
        }

        public ICommand TappedCommand
        {
            get
            {
                return new Command(() =>
                {
                    var useCategory = BindingContext as UseCategory;
                    // Expects the binding context to be either a UseCategory or a view model that
                    // wraps one.
                    if (useCategory == null)
                        useCategory = (BindingContext as OilDetailPageModel.UseCategoryViewModel).UseCategory;
                    Messenger.Instance.Publish<ShowUseMessage>(new ShowUseMessage(this, useCategory));
                });
            }
        }

        void OnPainting(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            // The border color comes from the application resource key ClearButtonBorderColor, so
            // that key must exist.
            SkiaHelper.DrawFrame(e, new FrameParameters()
            {
                BorderColor = (Color)Xamarin.Forms.Application.Current.Resources["ClearButtonBorderColor"],
                BackgroundColor = Color.White,
                Radius = 10
            });
        }
    }
}
