/*
 * Cell that shows a variable number of use categories in one horizontal row. When UseCategories
 * changes, the row's child views are trimmed or padded to match the array length. Each child is
 * then bound to its category by position, so existing views are reused.
 */
using System.Linq;
using SolsaNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UseCategoryVariableCell : ViewCell
	{
		static void OnUseCategoriesChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var view = (UseCategoryVariableCell) bindable;
			// Example: five children and three categories removes the last two children, while two
			// children would instead get one added.
			while (view.stackLayout.Children.Count > view.UseCategories.Count())
			{
				view.stackLayout.Children.RemoveAt(view.stackLayout.Children.Count - 1);
			}

			while (view.stackLayout.Children.Count < view.UseCategories.Count())
			{
				view.stackLayout.Children.Add(new TopUseCategoryView());
			}

			for (var i = 0; i < view.UseCategories.Count(); i++)
			{
				var category = view.UseCategories[i];
				((TopUseCategoryView)view.stackLayout.Children[i]).BindingContext = category;
			}
		}

		public static readonly BindableProperty UseCategoriesProperty = BindableProperty.Create (propertyName: "UseCategories", 
			returnType: typeof (UseCategory[]), 
			declaringType: typeof (UseCategoryVariableCell), 
			defaultValue: new UseCategory[0],
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnUseCategoriesChanged);

		public UseCategory[] UseCategories
		{
			get => (UseCategory[])GetValue (UseCategoriesProperty);
			set
			{
				if (Equals (UseCategories, value))
					return;
				SetValue (UseCategoriesProperty, value);
				OnPropertyChanged ();
			}
		}

		/// <summary>
		/// Built by the field initializer, which runs before the constructor, so the change
		/// callback can use it. The constructor nests it inside the StackLayout element from the
		/// XAML.
		/// </summary>
		StackLayout stackLayout = new StackLayout{Orientation = StackOrientation.Horizontal};

		public UseCategoryVariableCell ()
		{
			InitializeComponent ();
			StackLayout.Children.Add (stackLayout);
		}
	}
}
