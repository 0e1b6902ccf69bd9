/*
 * An overlay grid that hosts a content view and removes itself from its parent layout when tapped
 * anywhere on it.
 */
using System.Collections.Generic;
using SolsaNo.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupView : Grid
    {
        public PopupView()
        {
            InitializeComponent();

            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    Close();
                })
            });
        }

        public PopupView(View content) : this()
        {
            contentView.Content = content;
            contentView.VerticalOptions = LayoutOptions.Center;
        }

        public void Close()
        {
            // Only a parent of type Layout<View> is handled; any other parent, or none, leaves the
            // popup in place.
            var layout = this.Parent as Layout<View>;
            layout?.Children.Remove(this);
        }

        public Command DoNothingCommand { get { return new Command(() => { }); } }
    }
}
