/*
 * A Xamarin.Forms ListView that turns item taps into a bindable command. The constructor
 * subscribes to ItemTapped, and the handler runs ItemClickCommand with the tapped item when the
 * command allows it, then clears SelectedItem so the tapped row is deselected.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class ListView : Xamarin.Forms.ListView
    {
        /// <summary>
        /// Uses RecycleElement caching unless a strategy is passed in.
        /// </summary>
        public ListView() : this(ListViewCachingStrategy.RecycleElement)
        {
        }
        public ListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            ItemTapped += OnItemTapped;
        }


        public static BindableProperty ItemClickCommandProperty = BindableProperty.Create("ItemClickedProperty",
           typeof(ICommand), typeof(ListView), null, BindingMode.OneWay);


        public ICommand ItemClickCommand
        {
            get { return (ICommand)GetValue(ItemClickCommandProperty); }
            set
            {
                // Assigning the same command again skips SetValue and the extra change
                // notification.
                if (object.Equals(ItemClickCommand, value))
                    return;

                SetValue(ItemClickCommandProperty, value);
                OnPropertyChanged("ItemClickCommand");
            }
        }

        /// <summary>
        /// SelectedItem is cleared on every tap, whether or not the command ran, including null
        /// items and missing or refused commands.
        /// </summary>
        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null && ItemClickCommand != null && ItemClickCommand.CanExecute(e.Item))
            {
                ItemClickCommand.Execute(e.Item);
                SelectedItem = null;
            }
            else
                SelectedItem = null;
        }
    }
}
