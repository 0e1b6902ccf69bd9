/*
 * Maps a category type to the detail label view shown for it, and returns null for any category
 * without a matching view.
 */
using SolsaNo.PageModels;
using Xamarin.Forms;

namespace SolsaNo.Views.Factory
{
    public static class CategoryLabelFactory
    {
        public static View Create (CategoryType category)
        {
            switch (category)
            {
                case CategoryType.Oil: return new OilDetailLabel();
                case CategoryType.Use: return new UseDetailLabel();
            }
            return null;
        }
    }
}
