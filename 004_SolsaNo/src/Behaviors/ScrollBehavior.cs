/*
 * Attaches to a ListView and runs the bound LoadMoreCommand when an item a few places before the
 * end of the list scrolls into view. On attach it stores the list and copies the list's binding
 * context onto itself, so LoadMoreCommand can bind to the same view model. It then watches
 * ItemAppearing to decide when to load. Detaching removes both event handlers.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace SolsaNo.Behaviors
{
    public class ScrollBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty LoadMoreCommandProperty =
            BindableProperty.Create("LoadMoreCommand", typeof(ICommand), typeof(ScrollBehavior), default(ICommand),
                BindingMode.OneWay);

        public ICommand LoadMoreCommand => ((ICommand)GetValue(LoadMoreCommandProperty));

        /// <summary>
        /// Distance from the end of the list: with 3, a 10-item list triggers when index 10-1-3 = 6
        /// appears.
        /// </summary>
        int itemCountBuffer = 3;
        public int ItemCountBuffer
        {
            get => itemCountBuffer;
        }

        ListView associatedObject;

        public ListView AssociatedObject
        {
            get => associatedObject;
            private set
            {
                if (object.Equals(associatedObject, value))
                {
                    return;
                }
                associatedObject = value;
                OnPropertyChanged();
            }
        }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            bindable.BindingContextChanged += Bindable_BindingContextChanged;
            bindable.ItemAppearing += InfiniteListView_ItemAppearing;
        }

        private void Bindable_BindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A behavior does not inherit the binding context of the control it is attached to, so
            // without this copy LoadMoreCommand would stay null.
            BindingContext = AssociatedObject.BindingContext;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= Bindable_BindingContextChanged;
            bindable.ItemAppearing -= InfiniteListView_ItemAppearing;
        }

        void InfiniteListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var items = AssociatedObject.ItemsSource as IList;

            // ItemsSource must be an IList, and e.Item is matched by reference. Because itemIndex
            // must be above 0, a list of four items or fewer never triggers. CanExecute lets the
            // command refuse repeat loads while one is still running.
            var itemIndex = items == null ? -1 : items.Count -1 - ItemCountBuffer;
            if (items != null && itemIndex > 0 && e.Item == items[itemIndex] &&
                LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
            {
                LoadMoreCommand.Execute(null);
            }
        }
    }
}
