/*
 * Adds a settable IsBusy flag to FreshMvvm's base page model.
 */
using FreshMvvm;

namespace CyroNo.Gui.PageModels
{
    public class BasePageModel : FreshBasePageModel
    {
        public bool IsBusy { get; set; }
    }
}
