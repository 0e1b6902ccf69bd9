/*
 * A Xamarin.Forms grid that shows a header, a wrapped row of category labels and a tappable "more"
 * area. Binding CommonCategories rebuilds the labels in wrapLayout, and the current Category picks
 * the label kind through Factory.CategoryLabelFactory. Category is a plain property, so it must be
 * set before the categories arrive: changing it later does not rebuild anything. Binding Command
 * swaps the tap recognizer on moreContent.
 */
namespace SolsaNo.Views
{
    using SolsaNo.Models.Interfaces;
    using SolsaNo.PageModels;
    using System.Linq;
    using System.Windows.Input;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonCategoryView : Grid
    {
        /// <summary>
        /// Changes reach OnCommandPropertyChanged whether they come from the setter or from a
        /// binding.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CommonCategoryView), null, BindingMode.OneWay, null, OnCommandPropertyChanged);

        /// <summary>
        /// Declared as object, but the getter casts to IEnumerable&lt;ICategory&gt;, so any other
        /// value type fails when read.
        /// </summary>
        public static readonly BindableProperty CommonCategoriesProperty = BindableProperty.Create(nameof(CommonCategories), typeof(object), typeof(CommonCategoryView), null, BindingMode.OneWay, propertyChanged: OnCommonCategoriesPropertyChanged);

        /// <summary>
        /// Not bindable, and changing it does not trigger a rebuild of the labels.
        /// </summary>
        private CategoryType category;

        public CommonCategoryView()
        {
            this.InitializeComponent();
        }

        public ICommand Command
            {
            get => (ICommand)this.GetValue(CommandProperty);
            set
            {
                // Skips SetValue and the change notification when the value is the same.
                if (object.Equals(this.Command, value))
                {
                    return;
                }

                this.SetValue(CommandProperty, value);
                this.OnPropertyChanged();
            }
        }

        public System.Collections.Generic.IEnumerable<ICategory> CommonCategories
        {
            get => (System.Collections.Generic.IEnumerable<ICategory>)this.GetValue(CommonCategoriesProperty);
            set
            {
                if (object.Equals(this.CommonCategories, value))
                {
                    return;
                }

                this.SetValue(CommonCategoriesProperty, value);
                this.OnPropertyChanged();
            }
        }

        public CategoryType Category
        {
            get => this.category;
            set
            {
                if (this.category == value)
                {
                    return;
                }

                this.category = value;
                this.OnPropertyChanged();
            }
        }

        public string Header
        {
            // The label's text is the only storage for the header.
            get => this.lblHeader.Text;
            set
            {
                if (string.Equals(this.Header, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.lblHeader.Text = value;
                this.OnPropertyChanged();
            }
        }

        private static void OnCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CommonCategoryView;
            // Clearing first keeps at most one tap recognizer, and a null command leaves the area
            // with none.
            control.moreContent.GestureRecognizers.Clear();
            if (control.Command != null)
            {
                control.moreContent.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = control.Command
                });
            }
        }

        private static void OnCommonCategoriesPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CommonCategoryView;
            if (control.CommonCategories != null)
            {
                // Count() walks the sequence, so an empty list hides the control and three items
                // show it.
                control.IsVisible = control.CommonCategories.Count() > 0;
                control.wrapLayout.Children.Clear();

                // With None, old labels are cleared and none are added, yet a non-empty list still
                // leaves the control visible.
                if (control.Category != CategoryType.None)
                {
                    foreach (var category in control.CommonCategories)
                    {
                        var categoryLabel = Factory.CategoryLabelFactory.Create(control.Category);
                        // Each label binds to its own category item.
                        categoryLabel.BindingContext = category;
                        control.wrapLayout.Children.Add(categoryLabel);
                    }
                }
            }
            else
            {
                // A null list hides the control but keeps any labels already in wrapLayout.
                control.IsVisible = false;
            }
        }
    }

}
