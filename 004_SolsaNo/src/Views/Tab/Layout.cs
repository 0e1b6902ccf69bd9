/*
 * A StackLayout that links a Headers child and a Tabs child by position. Header i selects tab i.
 * When the layout first gets a parent, it checks that the counts match, shows tab 0 and subscribes
 * to header clicks. A click first passes the old index to every child group, then changes the
 * index, then passes the new index. Every child of the layout is cast to IChildGroup.
 */
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
    public class Layout : StackLayout
    {
        /// <summary>
        /// Backing field for SelectedIndex; it starts at 0, so the first tab is selected before any
        /// click.
        /// </summary>
        int childIndex;
        bool headersWired;
        /// <summary>
        /// Runs when attached to a parent; requires one header per tab, then shows tab 0 and wires
        /// header taps. A later parent keeps the shown tab and the wired taps as they are.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (headersWired)
            {
                return;
            }
            headersWired = true;

            if(Tabs.Count != Headers.Count)
            {
                throw new System.ArgumentException("Headers and Tabs count does not match.");
            }

            UpdateSelectedUI();

            foreach (var item in Headers)
            {
                item.Clicked += Header_Clicked; ;
            }
        }

        void Header_Clicked(object sender, System.EventArgs e)
        {
            // Must run before the index changes so the old tab is updated. Example: tab 0 shown,
            // header 2 clicked: tab 0 toggles off, the index becomes 2, tab 2 toggles on. Clicking
            // the current header toggles the same tab twice, so it stays shown.
            UpdateDefaultUI();
            SelectedHeader = sender as Header;
            UpdateSelectedUI();
        }

        void UpdateSelectedUI()
        {
            foreach (var child in Children)
            { 
                 (child as IChildGroup).UpdateSelectedUI(SelectedIndex);   
            }
        }

        void UpdateDefaultUI()
        {
            foreach (var child in Children)
            {
                (child as IChildGroup).UpdateDefaultUI(SelectedIndex);
            }
        }

        IHeader SelectedHeader
        {
            get => Headers[SelectedIndex];
            set
            {
                // Selecting the current header again changes nothing and raises no notification.
                if (object.Equals(SelectedHeader, value))
                {
                    return;
                }

                // Matches by reference, so only a header from this layout's own Headers group is
                // found.
                var index = Headers.FindIndex(x => x == value);
                if(index == - 1)
                {
                    throw new System.ArgumentException("The tab header is not a valid tab header");
                }

                SelectedIndex = index;

                OnPropertyChanged("SelectedHeader");
            }
        }

        ITab SelectedTab => Tabs[SelectedIndex];

        int SelectedIndex
        {
            get => childIndex;
            set 
        { 
                if (childIndex == value)
                {
                    return;
                }

                childIndex = value;

                OnPropertyChanged("SelectedHeader");
                OnPropertyChanged("SelectedTab");
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Rebuilt on every access from the first Headers child, keeping only IHeader items, in
        /// child order.
        /// </summary>
        List<IHeader> Headers => (Children.FirstOrDefault(x => x is Headers) as Headers)?.Children.Where(x => x is IHeader).Cast<IHeader>().ToList();
        List<ITab> Tabs => (Children.FirstOrDefault(x => x is Tabs) as Tabs)?.Children.Where(x => x is ITab).Cast<ITab>().ToList();
    }
}
