/*
 * Base of the app's page models; it adds an IsBusy flag to the FreshMvvm page model.
 */
using FreshMvvm;

namespace SolsaNo.PageModels.Base
{
    public class BasePageModel : FreshBasePageModel
    {
        public bool IsBusy { get; set; }
    }
}
