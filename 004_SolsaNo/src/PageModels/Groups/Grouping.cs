using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SolsaNo.PageModels.Groups
{
    /// <summary>
    /// One group of a grouped list: its items under Key.
    /// </summary>
    public class Grouping<TKey, TItem> : ObservableCollection<TItem>, IGrouping<TKey, TItem>
    {
        public TKey Key { get; }

        public Grouping(TKey key, IEnumerable<TItem> items) : base(items)
        {
            Key = key;
        }
    }
}
