/*
 * Renders a list of recipe ingredients as a single-column grid with one auto-height row per
 * ingredient, and rebuilds every row whenever the Ingredients bindable property changes. A tap on
 * any row goes through one shared internal command. That command passes the tapped ingredient on
 * to the externally assigned TappedCommand, but only if that command is set and allows execution.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    class RecipeIngredientListView : Grid
    {
        /// <summary>
        /// Plain backing field rather than a bindable property, so it holds whatever was last
        /// assigned through TappedCommand.
        /// </summary>
        ICommand tappedCommand;
        /// <summary>
        /// One command instance shared by every row's tap recognizer; it reads TappedCommand at tap
        /// time, so replacing TappedCommand later takes effect without rebuilding rows.
        /// </summary>
        ICommand TappedCallback;

        public static BindableProperty IngredientsProperty = BindableProperty.Create(
            nameof(Ingredients),
            typeof(IEnumerable<RecipeIngredient>),
            typeof(RecipeIngredientListView),
            default(IEnumerable<RecipeIngredient>),
            BindingMode.TwoWay,
            propertyChanged: OnIngredientsChanged
        );

        public IEnumerable<RecipeIngredient> Ingredients
        {
            get { return (IEnumerable<RecipeIngredient>)GetValue(IngredientsProperty); }
            set
            {
                if (Equals(Ingredients, value))
                    return;

                SetValue(IngredientsProperty, value);
                OnPropertyChanged(nameof(Ingredients));
            }
        }

        public ICommand TappedCommand
        {
            get { return tappedCommand; }
            set
            {
                if (Equals(tappedCommand, value))
                    return;

                tappedCommand = value;
                OnPropertyChanged(nameof(TappedCommand));
            }
        }

        public RecipeIngredientListView()
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            TappedCallback = new Command<RecipeIngredient>((ingredient) =>
            {
                if(TappedCommand != null && TappedCommand.CanExecute(ingredient))
                {
                    TappedCommand.Execute(ingredient);
                }
            }); 

            // Ingredients is still its default null here, so this call only clears children and
            // row definitions.
            OnIngredientsChanged(this, null, Ingredients);
        }
       
        static void OnIngredientsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if(!(bindable is RecipeIngredientListView view))
            {
                return;
            }

            // Clearing before the null check means assigning null empties the view instead of
            // keeping the old rows.
            view.Children.Clear();
            view.RowDefinitions.Clear();

            if (newValue == null)
            {
                return;
            }

            // ToList enumerates the source once so Count and indexing stay stable, for example
            // three ingredients produce rows 0, 1 and 2.
            if (!(newValue is IEnumerable<RecipeIngredient> ingredientsEnumerable) || !(ingredientsEnumerable.ToList() is List<RecipeIngredient> ingredients))
            {
                return;
            }
            
            for (int i = 0; i < ingredients.Count; i++)
            {
                view.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var ingredient = ingredients[i];
                var ingredientView = new RecipeIngredientView
                {
                    AutomationId = "slIngredient",
                    Ingredient = ingredient
                };

                ingredientView.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = view.TappedCallback,
                    CommandParameter = ingredient
                });

                // Places the view in the row definition added during this same iteration, keeping
                // row index and ingredient order aligned.
                Grid.SetRow(ingredientView, i);
                view.Children.Add(ingredientView);
            }           
        }
    }
}
