/*
 * Popup page that binds to itself, shows a User with change notification, and closes by publishing
 * a HidePopupMessage that carries this page.
 */
using System.Windows.Input;
using SolsaNo.Helpers;
using SolsaNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolsaNo.Services;
using SolsaNo.Messages;
using SolsaNo.Helpers.StringFormatters;

namespace SolsaNo.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MentorSubscriptionPopupView : PopupPage {

		User user;

		public MentorSubscriptionPopupView (User user) {
			// Set before InitializeComponent so XAML bindings resolve against this page's
			// properties.
			BindingContext = this;
			User = user;
			InitializeComponent ();
		}

		public User User {
			get => user;
			set {
				// Reassigning the same user raises no PropertyChanged.
				if (Equals (user, value))
					return;
				user = value;
				OnPropertyChanged (nameof (User));
			}
		}

		public ICommand CloseCommand {
			get => new Command (() => {
				// The page only sends the message; hiding is left to the message's handler.
				Messenger.Instance.Publish(new HidePopupMessage (this));
			});
		}
	}
}
