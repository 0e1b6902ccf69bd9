/*
 * Shows one recipe ingredient as quantity, unit and name labels, refilling them when Ingredient
 * changes and once after the XAML is loaded. Each label is hidden when its source text is null or
 * empty.
 */
using System;

using SolsaNo.Models;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public partial class RecipeIngredientView : StackLayout
    {
        public static BindableProperty IngredientProperty = BindableProperty.Create(
            nameof(Ingredient),
            typeof(RecipeIngredient),
            typeof(RecipeIngredientView),
            default(RecipeIngredient),
            BindingMode.TwoWay,
            propertyChanged: (v, oldIngredient, newIngredient) => ((RecipeIngredientView)v).ApplyIngredient()
        );

        public RecipeIngredient Ingredient
        {
            get { return (RecipeIngredient)GetValue(IngredientProperty); }
            set
            {
                if (Equals(Ingredient, value))
                    return;

                SetValue(IngredientProperty, value);
                OnPropertyChanged(nameof(Ingredient));
            }
        }

        public RecipeIngredientView()
        {
            InitializeComponent();
            // Ingredient is normally still null at this point, so this returns early and the
            // property-changed callback does the real fill.
            ApplyIngredient();
        }

        void ApplyIngredient()
        {
            // A null ingredient leaves the labels showing whatever text and visibility they last
            // had.
            if (Ingredient == null)
            {
                return;
            }

            lblQuantity.Text = Ingredient.Quantity;
            lblQuantity.IsVisible = !string.IsNullOrEmpty(Ingredient.Quantity);

            // Visibility tests the untrimmed value, so a Unit of a single space keeps the label
            // shown with empty text.
            lblUnit.Text = Ingredient.Unit?.Trim();
            lblUnit.IsVisible = !string.IsNullOrEmpty(Ingredient.Unit);
            
            lblIngredient.Text = Ingredient.Name?.Trim();
            lblIngredient.IsVisible = !string.IsNullOrEmpty(Ingredient.Name);
        }
    }
}
