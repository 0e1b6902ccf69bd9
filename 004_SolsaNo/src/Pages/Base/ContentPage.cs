using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SolsaNo.Pages.Base
{
    /// <summary>
    /// App page with an optional toolbar search box. Its ToolbarItems is a list of its own: the
    /// platform copies it into the page's toolbar in display order.
    /// </summary>
    public class ContentPage : Xamarin.Forms.ContentPage
    {
        string searchPlaceholder;

        public virtual bool ShowMentor => true;

        public virtual bool ShowSearch { get; set; }

        public string SearchPlaceholder
        {
            get => searchPlaceholder;
            set
            {
                if (searchPlaceholder == value)
                    return;
                searchPlaceholder = value;
                OnPropertyChanged();
            }
        }

        public Action<string> OnSearchTextChanged { get; set; }

        public Action OnSearchFocused { get; set; }

        public new ObservableCollection<ToolbarItem> ToolbarItems { get; } = new ObservableCollection<ToolbarItem>();

        /// <summary>
        /// The toolbar list is no child of the page, so its items take the page's binding context here.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            foreach (var item in ToolbarItems)
                SetInheritedBindingContext(item, BindingContext);
        }
    }
}
