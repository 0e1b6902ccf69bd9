/*
 * A Xamarin.Forms StackLayout whose content comes from XAML, with missing-XML-comment warnings
 * suppressed.
 */
#pragma warning disable 1591

namespace SolsaNo.Views.Recipes {
    using SolsaNo;
    using Xamarin.Forms.Xaml;
    
    
    public partial class AddRecipeInstructionsPage : global::Xamarin.Forms.StackLayout {
        
        public AddRecipeInstructionsPage() {
            // Loads the XAML-declared child views; until this runs, the layout has no children.
            InitializeComponent();
        }
    }
}
#pragma warning restore 1591
