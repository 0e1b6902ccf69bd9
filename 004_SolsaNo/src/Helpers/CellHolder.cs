/*
 * Pairs an item with the check state and visibility flag a list row binds to.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace SolsaNo.Helpers
{
    /// <summary>
    /// A list row's item with its check state; ChangeCheckedCommand toggles IsChecked.
    /// </summary>
    public class CellHolder<T> : INotifyPropertyChanged where T : class
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public CellHolder()
        {
            // The other constructor chains here, so every instance gets its toggle command.
            ChangeCheckedCommand = new Command(() => IsChecked = !IsChecked);
        }

        public CellHolder(T value, bool isChecked = false) : this()
        {
            Value = value;
            IsChecked = isChecked;
        }

        public T Value { get; set; }

        public bool IsChecked { get; set; }

        public bool CheckVisible { get; set; }

        public Command ChangeCheckedCommand { get; }

        /// <summary>
        /// Shows the item's own text, or null when there is no item.
        /// </summary>
        public override string ToString() => Value?.ToString();
    }
}
