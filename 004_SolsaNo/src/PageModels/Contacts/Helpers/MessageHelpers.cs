/*
 * Chooses the empty-state title and message for the contacts list based on whether the user is
 * subscribed.
 */
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Contacts.Helpers
{
	public class MessageHelpers
	{

		internal static (string, string) GetEmptyStateMessage(User user)
		{
			string emptyStateTitle = string.Empty;
			string emptyStateMessage = string.Empty;

			// Subscribers get the invite-by-code text, and non-subscribers get an upgrade prompt.
			if(user?.IsSubscribed == true)
			{
				emptyStateTitle = "Where's Your Team?";
				emptyStateMessage = "Share your Mentor Code with your friends and/or customers and their contact information will automatically appear right here! No more passing out papers in classes. Pretty neat huh?";
			}
			else if(user?.IsSubscribed == false)
			{
				emptyStateTitle = "Upgrade to Manage Business Contacts";
				emptyStateMessage = "Contacts is a Mentor only feature. Upgrade to the Mentor Subscription to manage your business contacts all in one dedicated location!";
			}
			


			// A null user matches neither branch, so both strings come back empty.
			return (emptyStateTitle, emptyStateMessage);
		}
	}
}
