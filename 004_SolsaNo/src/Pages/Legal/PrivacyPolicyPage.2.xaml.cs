using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Legal
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrivacyPolicyPage : ContentPage
	{
	}
}
