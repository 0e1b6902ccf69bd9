/*
 * Recipe detail page model contract: a settable Recipe plus property-change notification.
 */
using SolsaNo.Models;
using System.ComponentModel;

namespace SolsaNo.PageModels.Interfaces
{
    public interface IRecipeDetailPageModel : INotifyPropertyChanged
    {
        Recipe Recipe { get; set; }
    }
}
