// Stands in for FreshMvvm's CoreMethods: page-model navigation through the page's Xamarin.Forms INavigation.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public class PageModelCoreMethods
    {
        readonly FreshBasePageModel pageModel;

        public PageModelCoreMethods(FreshBasePageModel pageModel)
        {
            this.pageModel = pageModel;
        }

        INavigation Navigation => pageModel.CurrentPage.Navigation;

        public Task PushPageModel<T>(bool animate = true) where T : FreshBasePageModel => PushPageModel(typeof(T), null, false, animate);

        public Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel => PushPageModel(typeof(T), data, modal, animate);

        /// <summary>
        /// A modal push shows the page inside its own navigation container, so it can push further pages.
        /// </summary>
        public async Task PushPageModel(Type pageModelType, object data, bool modal = false, bool animate = true)
        {
            var page = FreshPageModelResolver.ResolvePageModel(pageModelType, data);
            var newModel = (FreshBasePageModel)page.BindingContext;
            newModel.PreviousPageModel = pageModel;
            if (modal)
            {
                newModel.IsModalFirstChild = true;
                await Navigation.PushModalAsync(new FreshNavigationContainer(page), animate);
            }
            else
            {
                await Navigation.PushAsync(page, animate);
            }
        }

        public Task PopPageModel(bool modal = false, bool animate = true)
        {
            if (modal || pageModel.IsModalFirstChild)
                return Navigation.PopModalAsync(animate);
            return Navigation.PopAsync(animate);
        }

        /// <summary>
        /// The page model below gets <paramref name="data"/> in ReverseInit before it shows again.
        /// </summary>
        public Task PopPageModel(object data, bool modal = false, bool animate = true)
        {
            if (data != null)
                pageModel.PreviousPageModel?.ReverseInit(data);
            return PopPageModel(modal, animate);
        }

        public Task PopToRoot(bool animate)
        {
            return Navigation.PopToRootAsync(animate);
        }
    }
}
