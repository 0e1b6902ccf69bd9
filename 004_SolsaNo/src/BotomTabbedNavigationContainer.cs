using System.Linq;
using FreshMvvm;
using SolsaNo.Messages;
using SolsaNo.Services;
using Xamarin.Forms;

namespace SolsaNo
{
    /// <summary>
    /// The main tabs. A SwitchTabMessage brings forward the tab whose first page model has the given type.
    /// </summary>
    public class BotomTabbedNavigationContainer : FreshTabbedNavigationContainer
    {
        public BotomTabbedNavigationContainer()
        {
            Messenger.Instance.Subscribe<SwitchTabMessage>(message => Device.BeginInvokeOnMainThread(() =>
            {
                var tab = Children.FirstOrDefault(x => (x as NavigationPage)?.RootPage?.BindingContext?.GetType() == message.Type);
                if (tab != null)
                {
                    CurrentPage = tab;
                }
            }));
        }
    }
}
