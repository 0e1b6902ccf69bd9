// Stands in for FreshMvvm's FreshPageModelResolver: builds a page model and its page, paired by name.
using System;
using Xamarin.Forms;

namespace FreshMvvm
{
    public static class FreshPageModelResolver
    {
        public static Page ResolvePageModel<T>() where T : FreshBasePageModel => ResolvePageModel(typeof(T), null);

        public static Page ResolvePageModel<T>(object initData) where T : FreshBasePageModel => ResolvePageModel(typeof(T), initData);

        /// <summary>
        /// SolsaNo.PageModels.XxxPageModel pairs with SolsaNo.Pages.XxxPage, and Foo.ViewModels.XxxViewModel with Foo.Pages.XxxPage,
        /// in the page model's assembly. The model is initialised before the page binds to it.
        /// </summary>
        public static Page ResolvePageModel(Type pageModelType, object initData)
        {
            var name = pageModelType.FullName;
            var pageName = name.Contains("PageModel") ? name.Replace("PageModel", "Page") : name.Replace("ViewModel", "Page");
            var pageType = pageModelType.Assembly.GetType(pageName)
                ?? throw new InvalidOperationException($"FreshMvvm: no page {pageName} for {name}");

            var pageModel = (FreshBasePageModel)FreshIOC.Container.Resolve(pageModelType);
            var page = (Page)Activator.CreateInstance(pageType);
            pageModel.WireEvents(page);
            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(pageModel);
            pageModel.Init(initData);
            page.BindingContext = pageModel;
            return page;
        }
    }
}
