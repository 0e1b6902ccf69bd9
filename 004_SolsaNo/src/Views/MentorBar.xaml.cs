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
            // A failed load of the bound photo is tried once more; a second failure of the same
            // source is left.
            ImageSource retried = null;
            mentorPic.Error += (s, e) =>
            {
                if (Equals(retried, mentorPic.Source))
                    return;
                retried = mentorPic.Source;
                mentorPic.ReloadImage();
            };
        }
    }
}
