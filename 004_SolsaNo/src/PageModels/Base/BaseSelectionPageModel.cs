/*
 * Backs a searchable pick-list page. Init takes a SelectionRequest holding the full item list and
 * a callback, then resets FilterText so that FilteredItems is built. Each change to FilterText
 * rebuilds FilteredItems by a case-insensitive substring match against each item's ToString.
 * Selecting an item runs the callback, and the page is popped only when the callback returns true.
 * CancelCommand pops the page without calling the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolsaNo.Services;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Base
{
    class BaseSelectionPageModel<T> : BasePageModel
    {

        Func<T, bool> _onSelectedAction;
        public Func<T, bool> OnSelectedAction
        {
            get { return _onSelectedAction; }
            set
            {
                // Assigning an equal value raises no PropertyChanged notification.
                if (object.Equals(_onSelectedAction, value)) return;
                _onSelectedAction = value;
                RaisePropertyChanged(nameof(OnSelectedAction));
            }
        }

        string _filterText;
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                // Only a changed value reaches the rebuild below; assigning an equal string leaves
                // FilteredItems as it is.
                if (string.Equals(_filterText, value)) return;

                try
                {
                    _filterText = value;
                    RaisePropertyChanged(nameof(FilterText));

                    // Before AllItems is set, the text is stored and raised but nothing is
                    // filtered.
                    if (AllItems == null) return;

                    if (string.IsNullOrWhiteSpace(FilterText))
                    {
                        // Null, empty or whitespace text shows every item, copied into a new
                        // collection.
                        FilteredItems = new ObservableCollection<T>(AllItems);
                    }
                    else
                    {
                        // Both sides are uppercased, so typing "ann" becomes "ANN" and matches an
                        // item whose ToString is "Joanna".
                        var upperText = FilterText.ToUpper();
                        FilteredItems = new ObservableCollection<T>(AllItems.Where(x => x.ToString().ToUpper().Contains(upperText)));
                    }
                }
                catch (Exception e)
                {
                    // Any exception here, for example a null item or a ToString returning null, is
                    // reported and swallowed, and FilteredItems keeps its previous contents.
                    InsightService.Instance.ReportError(e);
                }
            }
        }

        List<T> _allItems;
        public List<T> AllItems
        {
            get { return _allItems; }
            set
            {
                if (object.Equals(_allItems, value)) return;
                _allItems = value;
                RaisePropertyChanged(nameof(AllItems));
            }
        }

        ObservableCollection<T> _filteredItems;
        public ObservableCollection<T> FilteredItems
        {
            get { return _filteredItems; }
            set
            {
                if (object.Equals(_filteredItems, value)) return;
                _filteredItems = value;
                RaisePropertyChanged(nameof(FilteredItems));
            }
        }

        public Command CancelCommand
        {
            get
            {
                // Each read of the property creates a new Command instance.
                return new Command(() =>
                {
                    CoreMethods.PopPageModel(false, true);
                });
            }
        }

        public Command OnItemSelectedCommand
        {
            get
            {
                return new Command<T>(async selected =>
                {
                    // The callback decides whether the page closes; returning false keeps the list
                    // open for another choice.
                    if (!OnSelectedAction.Invoke(selected)) return;

                    await CoreMethods.PopPageModel(false, true);
                });
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            var request = initData as SelectionRequest<T>;
            // If initData is not a SelectionRequest of the same T, the properties are left unset.
            if (request == null) return;

            OnSelectedAction = request.OnSelectedAction;
            AllItems = request.AllItems;
            // This must follow the AllItems assignment, because the FilterText setter returns
            // early while AllItems is null.
            FilterText = string.Empty; //reinitialize list
        }
    }

    /// <summary>
    /// Carries the item list and selection callback that Init reads from initData.
    /// </summary>
    public class SelectionRequest<T>
    {
        public List<T> AllItems { get; set; }

        public Func<T, bool> OnSelectedAction { get; set; }

        public SelectionRequest(List<T> allItems, Func<T, bool> onSelectedAction)
        {
            AllItems = allItems;
            OnSelectedAction = onSelectedAction;
        }
    }
}
