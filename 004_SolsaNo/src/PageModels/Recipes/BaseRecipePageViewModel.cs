/*
 * Base class for the wizard's step view models. It holds the Recipe shared with AddRecipePageModel
 * and a reference back to it, raises PropertyChanged for subclasses, and offers a command that
 * hides the keyboard.
 */
using System.ComponentModel;
using System.Windows.Input;
using FreshMvvm;
using FreshTinyIoC;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    /// <summary>
    /// One step of the add-recipe wizard: the recipe being edited and the wizard's page model.
    /// </summary>
    public class BaseRecipePageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public BaseRecipePageViewModel(Recipe recipe, AddRecipePageModel pageModel)
        {
            Recipe = recipe;
            AddRecipePageModel = pageModel;
        }

        public Recipe Recipe { get; set; }

        public AddRecipePageModel AddRecipePageModel { get; set; }

        public ICommand HideKeyboardCommand => new Command(() =>
        {
            // The keyboard service is optional; with no registration the command does nothing
            // instead of failing on Resolve.
            if (FreshTinyIoCContainer.Current.CanResolve<IKeyboardService>())
            {
                FreshIOC.Container.Resolve<IKeyboardService>().HideKeyboard();
            }
        });

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
