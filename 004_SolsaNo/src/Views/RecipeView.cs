/*
 * Renders a Recipe as one formatted text block inside a single Label. Any property change named
 * "Recipe" rebuilds the text through UpdateRecipe. A ShowTitle change does not, so callers run
 * UpdateRecipe again after toggling it. The text is built as a list of spans in a fixed order:
 * title, tags, ingredients, instructions and source.
 */
using SolsaNo.Models;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class RecipeView : ContentView
    {
        Label label = new Label { Text = " " };

        public static readonly BindableProperty RecipeProperty = BindableProperty.Create(nameof(Recipe), typeof(Recipe), typeof(RecipeView));
        public Recipe Recipe
        {
            get { return (Recipe)GetValue(RecipeProperty); }

            set
            {
                // Assigning an equal recipe returns early, so the text is not rebuilt.
                if (Equals(Recipe, value))
                {
                    return;
                }

                SetValue(RecipeProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The title is shown by default.
        /// </summary>
        public static readonly BindableProperty ShowTitleProperty = BindableProperty.Create(nameof(ShowTitle), typeof(bool), typeof(RecipeView), true);
        public bool ShowTitle
        {
            get
            {
                return (bool)GetValue(ShowTitleProperty);
            }
            set
            {
                if (ShowTitle == value)
                    return;
                SetValue(ShowTitleProperty, value);
                OnPropertyChanged();
            }
        }

        public RecipeView()
        {
            Content = label;
        }

        public void UpdateRecipe()
        {
            if (Recipe == null)
            {
                // A null recipe clears the label instead of showing stale text.
                label.FormattedText = new FormattedString();
                return;
            }

            var text = new FormattedString();

            // Title
            if (ShowTitle)
            {
                text.Spans.Add(new Span() { Text = Recipe.Title + Environment.NewLine, FontAttributes = FontAttributes.Bold });
            }

            // Tags
            text.Spans.Add(new Span() { Text = string.Join(", ", Recipe.UseTags.Select(x => x.Name)) });
            // The blank line after the tags is added even when the recipe has no tags.
            text.Spans.Add(new Span() { Text = "\n\n" });

            // Ingredients
            foreach (var ing in Recipe.Ingredients)
            {
                // For example, Quantity 500 and Unit "g" give "500 g ", and the ingredient name
                // follows on the same line.
                text.Spans.Add(new Span() { Text = $"{ing.Quantity} {ing.Unit} " });
                // Ingredients that have an OilId get a bold name; the others stay plain.
                if (ing.OilId.HasValue)
                {
                    text.Spans.Add(new Span() { Text = $"{ing.Name}{Environment.NewLine}", FontAttributes = FontAttributes.Bold });
                }
                else
                {
                    text.Spans.Add(new Span() { Text = $"{ing.Name}{Environment.NewLine}" });
                }
            }

            // Instructions
            if (!string.IsNullOrWhiteSpace(Recipe.Instructions))
            {
                // Instructions and source only get a separating blank line when they are present.
                text.Spans.Add(new Span() { Text = $"\n\n" });
                text.Spans.Add(new Span() { Text = Recipe.Instructions });
            }

            // Source
            if (!string.IsNullOrWhiteSpace(Recipe.Source))
            {
                text.Spans.Add(new Span() { Text = $"\n\n" });
                text.Spans.Add(new Span() { Text = $"Source: {Recipe.Source}" });
            }

            // On UWP the label gets plain text from the spans, so the bold styling is not shown
            // there.
            if (Xamarin.Forms.Device.RuntimePlatform != Xamarin.Forms.Device.UWP)
            {
                label.FormattedText = text;
            }
            else
            {
                label.Text = text.ToString();
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only a Recipe change triggers a rebuild.
            if (propertyName == nameof(Recipe))
            {
                UpdateRecipe();
            }
        }
    }
}
