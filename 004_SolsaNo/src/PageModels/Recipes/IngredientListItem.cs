/*
 * Wraps one recipe ingredient for a list row. Its delete, up and down commands all call the single
 * move callback it is given, passing the ingredient and a direction.
 */
using System;
using System.Windows.Input;
using SolsaNo.Helpers;
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    /// <summary>
    /// A row of the wizard's ingredient list: the ingredient with its delete and move commands.
    /// </summary>
    public class IngredientListItem
    {
        public IngredientListItem(RecipeIngredient ingredient, Action<RecipeIngredient, MoveDirection> move)
        {
            Ingredient = ingredient;
            // Delete is a move with MoveDirection.Remove, and the callback decides what that does.
            DeleteCommand = new Command(() => move(ingredient, MoveDirection.Remove));
            MoveUpCommand = new Command(() => move(ingredient, MoveDirection.Up));
            MoveDownCommand = new Command(() => move(ingredient, MoveDirection.Down));
        }

        public RecipeIngredient Ingredient { get; }

        public Command DeleteCommand { get; }

        public ICommand MoveUpCommand { get; }

        public ICommand MoveDownCommand { get; }
    }
}
