// Stand-in for Syncfusion's SfImageEditor: a view showing Source for editing.
using Xamarin.Forms;

namespace Syncfusion.SfImageEditor.XForms
{
    public class SfImageEditor : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SfImageEditor));

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public PanningMode PanningMode { get; set; }

        public ToolbarSettings ToolbarSettings { get; set; }
    }

    public enum PanningMode
    {
        SingleFinger
    }

    public class ToolbarSettings
    {
        public bool IsVisible { get; set; }
    }
}
