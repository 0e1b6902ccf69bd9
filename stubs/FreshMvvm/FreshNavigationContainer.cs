// Stands in for FreshMvvm's navigation containers: a navigation page, and tabs that each hold one.
using Xamarin.Forms;

namespace FreshMvvm
{
    public class FreshNavigationContainer : NavigationPage
    {
        public FreshNavigationContainer(Page page) : base(page)
        {
        }
    }

    public class FreshTabbedNavigationContainer : TabbedPage
    {
        /// <summary>
        /// Adds the model's page as a tab inside its own navigation container, and returns that tab.
        /// </summary>
        public virtual Page AddTab<T>(string title, string icon, object data = null) where T : FreshBasePageModel
        {
            var tab = CreateContainerPage(FreshPageModelResolver.ResolvePageModel<T>(data));
            tab.Title = title;
            if (icon != null)
                tab.IconImageSource = icon;
            Children.Add(tab);
            return tab;
        }

        protected virtual Page CreateContainerPage(Page page) => new FreshNavigationContainer(page);
    }
}
