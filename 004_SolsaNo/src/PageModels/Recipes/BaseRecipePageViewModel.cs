using System.ComponentModel;
using SolsaNo.Models;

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

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
