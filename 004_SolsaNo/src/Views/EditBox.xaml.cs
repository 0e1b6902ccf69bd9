/*
 * Hosts an editor inside a view whose background is painted with SkiaSharp as a rounded frame with
 * a fixed light-grey border. Text is a two-way bindable property, and the inner editor uses this
 * view as its binding context.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SkiaSharp.Views.Forms;

using SolsaNo.Helpers;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditBox : ContentView, System.ComponentModel.INotifyPropertyChanged
    {
        #region Binding Properties
        public static BindableProperty TextProperty =
           BindableProperty.Create(nameof(Text), typeof(string), typeof(EditBox), null, BindingMode.TwoWay);
        #endregion

        #region Properties
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                // Ordinal comparison means only an exact character match skips the update, so no
                // change notification is raised when the value is unchanged.
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }
        #endregion

        public EditBox()
        {
            InitializeComponent();

            // Bindings set on the editor resolve against this view, so they reach its Text
            // property.
            editor.BindingContext = this;
        }

        void OnPainting(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            // The fill follows the view's current BackgroundColor, so a colour set on the EditBox
            // appears inside the painted frame rather than behind it.
            SkiaHelper.DrawFrame(e, new FrameParameters
            {
                BorderColor = Color.FromHex("#D7D8D8"),
                BackgroundColor = BackgroundColor,
                Radius = 5
            });
        }
    }
}
