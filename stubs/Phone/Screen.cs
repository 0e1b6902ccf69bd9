// Part of the phone stand-in: the visible page as text, and the things on it a user can reach.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SolsaNo.Phone
{
    /// <summary>
    /// One line of the screen: what it shows and, where a user can act on it, how.
    /// </summary>
    public class ScreenItem
    {
        public string Text;
        public string AutomationId;
        public object Target;
        public Action Tap;
        public int Row;
        public int Depth;
    }

    /// <summary>The search box an app page shows in the toolbar.</summary>
    public class SearchBox
    {
        public Pages.Base.ContentPage Page { get; }

        public SearchBox(Pages.Base.ContentPage page) => Page = page;
    }

    public class Screen
    {
        public Page Page { get; private set; }
        public List<ScreenItem> Items { get; } = new List<ScreenItem>();
        int rows;

        /// <summary>
        /// The page a user sees: the top popup, else the top modal, else the main page down to its current tab
        /// and navigation top (the menu when it is presented).
        /// </summary>
        public static Page VisiblePage(Application app, IList<Page> popups)
        {
            if (popups != null && popups.Count > 0)
                return popups[popups.Count - 1];
            var modal = app.MainPage?.Navigation.ModalStack.LastOrDefault();
            return Innermost(modal ?? app.MainPage);
        }

        public static Page Innermost(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case MasterDetailPage md:
                        page = md.IsPresented ? md.Master : md.Detail;
                        break;
                    case IPageContainer<Page> container when container.CurrentPage != null && container.CurrentPage != page:
                        page = container.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        public static Screen Read(Page page)
        {
            var screen = new Screen { Page = page };
            if (page == null)
                return screen;
            foreach (var item in ToolbarItemsOf(page))
            {
                var i = item;
                screen.Add(0, $"[toolbar] {item.Text}", item.AutomationId, item, () => ((IMenuItemController)i).Activate());
            }
            // The app's pages keep their own toolbar list and a search box in the bar, as the Android renderer shows them.
            if (page is Pages.Base.ContentPage app && app.ShowSearch)
                screen.Add(0, $"<search: {app.SearchPlaceholder}>", "search", new SearchBox(app), () => app.OnSearchFocused?.Invoke());
            if (page is ContentPage content)
                screen.Walk(content.Content, 0);
            return screen;
        }

        static IEnumerable<ToolbarItem> ToolbarItemsOf(Page page)
        {
            var items = new List<ToolbarItem>();
            for (Element e = page; e != null; e = e.Parent)
                if (e is Page p)
                    items.AddRange((p is Pages.Base.ContentPage app ? app.ToolbarItems.Concat(p.ToolbarItems) : p.ToolbarItems).Where(t => !items.Contains(t)));
            return items;
        }

        void Add(int depth, string text, string automationId, object target, Action tap, int row = 0) =>
            Items.Add(new ScreenItem { Depth = depth, Text = text, AutomationId = automationId, Target = target, Tap = tap, Row = row });

        void Walk(Element element, int depth, int row = 0)
        {
            if (element == null || element is VisualElement v && !v.IsVisible)
                return;
            var id = (element as VisualElement)?.AutomationId;
            switch (element)
            {
                case Button b:
                    Add(depth, $"[{b.Text}]" + (b.IsEnabled ? "" : " (disabled)"), id, b, () => { if (b.IsEnabled) ((IButtonController)b).SendClicked(); }, row);
                    return;
                case Label l:
                    var text = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
                    if (!string.IsNullOrWhiteSpace(text))
                        Add(depth, text.Trim(), id, l, TapOf(l), row);
                    return;
                case SearchBar s:
                    Add(depth, $"<search: {s.Text ?? s.Placeholder}>", id, s, null, row);
                    return;
                case Entry en:
                    Add(depth, $"<{en.Placeholder}: {(en.IsPassword && !string.IsNullOrEmpty(en.Text) ? "****" : en.Text)}>", id, en, null, row);
                    return;
                case Editor ed:
                    Add(depth, $"<{ed.Placeholder}: {ed.Text}>", id, ed, null, row);
                    return;
                case Switch sw:
                    Add(depth, $"(switch {(sw.IsToggled ? "on" : "off")})", id, sw, () => sw.IsToggled = !sw.IsToggled, row);
                    return;
                case CheckBox cb:
                    Add(depth, $"(check {(cb.IsChecked ? "x" : " ")})", id, cb, () => cb.IsChecked = !cb.IsChecked, row);
                    return;
                case Picker p:
                    Add(depth, $"<{p.Title}: {p.SelectedItem}>", id, p, null, row);
                    return;
                case ListView list:
                    WalkList(list, depth);
                    return;
                case Views.Checkbox c:
                    Add(depth, $"(check {(c.IsToggled ? "x" : " ")})", id, c, () => c.Command?.Execute(null), row);
                    return;
                case ItemsView items:
                    WalkItems(items, depth);
                    return;
            }
            var before = Items.Count;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, depth + 1, row);
            // A tap on a label or image inside a layout with a gesture recognizer reaches the layout; its first line
            // takes the layout's id. An image there adds no line of its own.
            var tap = TapOf(element as View);
            if (tap != null && Items.Count > before)
            {
                Items[before].AutomationId ??= id;
                foreach (var item in Items.Skip(before).Where(i => i.Tap == null))
                    item.Tap = tap;
            }
            else if (tap != null && TapOf(element.Parent as View) == null)
                Add(depth, "(tappable)", id, element, tap, row);
        }

        static Action TapOf(View view)
        {
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps == null || taps.Count == 0)
                return null;
            return () => taps.ForEach(t => t.SendTapped(view));
        }

        void WalkList(ListView list, int depth)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.Header is View header)
                Walk(header, depth + 1);
            if (list.IsPullToRefreshEnabled)
                Add(depth + 1, "(pull to refresh)", null, list, () => ((IListViewController)list).SendRefreshing());
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    Add(depth + 1, $"-- {group.Name ?? group.HeaderContent?.BindingContext?.ToString()}", null, null, null);
                    for (var i = 0; i < group.Count; i++)
                        AddCell(list, group[i], g, i, depth + 1);
                }
            }
            else
                for (var i = 0; i < templated.Count; i++)
                    AddCell(list, templated[i], -1, i, depth + 1);
            if (list.Footer is View footer)
                Walk(footer, depth + 1);
        }

        void AddCell(ListView list, Cell cell, int group, int index, int depth)
        {
            var row = ++rows;
            void Tap()
            {
                if (group >= 0)
                    list.NotifyRowTapped(group, index, cell);
                else
                    list.NotifyRowTapped(index, cell);
            }
            var actions = string.Join(" ", cell.ContextActions.Select(a => $"[{a.Text}]"));
            switch (cell)
            {
                case TextCell t:
                    Add(depth, $"{row}. {t.Text}" + (string.IsNullOrEmpty(t.Detail) ? "" : $" | {t.Detail}") + (actions == "" ? "" : " " + actions), cell.AutomationId, cell, Tap, row);
                    break;
                case SwitchCell s:
                    Add(depth, $"{row}. {s.Text} (switch {(s.On ? "on" : "off")})", cell.AutomationId, cell, () => s.On = !s.On, row);
                    break;
                case ViewCell v:
                    var first = Items.Count;
                    Walk(v.View, depth + 1, row);
                    if (Items.Count == first)
                        Add(depth, $"{row}.", cell.AutomationId, cell, Tap, row);
                    else
                    {
                        Items[first].Text = $"{row}. {Items[first].Text}" + (actions == "" ? "" : " " + actions);
                        // The row keeps its own tap; controls inside keep theirs.
                        Items.Insert(first, new ScreenItem { Depth = -1, Target = cell, Tap = Tap, Row = row });
                    }
                    break;
                default:
                    Add(depth, $"{row}.", cell.AutomationId, cell, Tap, row);
                    break;
            }
            foreach (var action in cell.ContextActions)
            {
                var a = action;
                Items.Add(new ScreenItem { Depth = -1, Text = a.Text, Target = a, Row = row, Tap = () => ((IMenuItemController)a).Activate() });
            }
        }

        void WalkItems(ItemsView items, int depth)
        {
            if (items.ItemsSource == null)
                return;
            foreach (var item in items.ItemsSource.Cast<object>())
            {
                var row = ++rows;
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                if (!(template?.CreateContent() is View view))
                {
                    Add(depth + 1, $"{row}. {item}", null, item, null, row);
                    continue;
                }
                view.BindingContext = item;
                view.Parent = items;
                var first = Items.Count;
                Walk(view, depth + 1, row);
                if (Items.Count > first)
                    Items[first].Text = $"{row}. {Items[first].Text}";
                var s = items as SelectableItemsView;
                if (s != null)
                    Items.Insert(first, new ScreenItem { Depth = -1, Target = item, Row = row, Tap = () => s.SelectedItem = item });
            }
        }

        /// <summary>
        /// The screen as text: page type and title, then one line an element (list rows numbered).
        /// </summary>
        public string Render(IEnumerable<string> dialogs)
        {
            var text = new StringBuilder();
            text.AppendLine($"== {Page?.GetType().Name} \"{Page?.Title}\"");
            foreach (var item in Items.Where(i => i.Depth >= 0))
                text.AppendLine(new string(' ', Math.Min(item.Depth, 12)) + item.Text + (string.IsNullOrEmpty(item.AutomationId) ? "" : $"  #{item.AutomationId}"));
            foreach (var dialog in dialogs)
                text.AppendLine($"!! {dialog}");
            return text.ToString();
        }

        /// <summary>
        /// What "tap TARGET" reaches: an AutomationId first, then the visible text.
        /// </summary>
        public ScreenItem Find(string target) =>
            Items.FirstOrDefault(i => i.Tap != null && i.AutomationId == target)
            ?? Items.FirstOrDefault(i => i.Tap != null && Strip(i.Text) == target)
            ?? Items.FirstOrDefault(i => i.Tap != null && Strip(i.Text).StartsWith(target, StringComparison.OrdinalIgnoreCase));

        public ScreenItem FindInput(string target) =>
            Items.FirstOrDefault(i => (i.Target is InputView || i.Target is SearchBox) && i.AutomationId == target)
            ?? Items.FirstOrDefault(i => (i.Target as Entry)?.Placeholder == target || (i.Target as Editor)?.Placeholder == target || (i.Target as SearchBar)?.Placeholder == target)
            ?? Items.FirstOrDefault(i => i.Target is InputView && Strip(i.Text).StartsWith("<" + target, StringComparison.OrdinalIgnoreCase));

        static string Strip(string text)
        {
            if (text == null)
                return "";
            text = System.Text.RegularExpressions.Regex.Replace(text, @"^\d+\. ", "");
            return text.StartsWith("[toolbar] ") ? text.Substring(10) : text.Trim('[', ']');
        }
    }
}
