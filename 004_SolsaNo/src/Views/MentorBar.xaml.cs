using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MentorBar
    {
        public MentorBar()
        {
            InitializeComponent();
            ChildAdded += (sender, e) => { };
            // Each failed load of the bound photo starts another load of the same source.
            mentorPic.Error += (s, e) =>
            {
                mentorPic.ReloadImage();
            };
        }
    }
}
