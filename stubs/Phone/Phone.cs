// Part of the phone stand-in: the user's side — the visible page kept appearing, and the commands a user types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SolsaNo.Phone
{
    public class Phone
    {
        public MainLoop Loop { get; } = new MainLoop();
        public Dialogs Dialogs { get; } = new Dialogs();
        public Application App { get; set; }
        /// <summary>The popup stack shown over every page.</summary>
        public Func<IList<Page>> Popups { get; set; } = () => null;
        /// <summary>Closes the top popup ("back" while one is shown).</summary>
        public Func<Task> PopPopup { get; set; }
        /// <summary>Commands the host adds (photo, intent, open…): name → action on the rest of the line.</summary>
        public Dictionary<string, Action<string>> Commands { get; } = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase);
        public Page Shown { get; private set; }
        /// <summary>What the phone printed besides screens (share sheets, dialer, toasts…), for the user and for tests.</summary>
        public List<string> Printed { get; } = new List<string>();

        public void Print(string text)
        {
            lock (Printed)
                Printed.Add(text);
            Console.WriteLine(text);
        }

        public Phone()
        {
            PhonePlatform.Init();
            Dialogs.ListenToPages();
        }

        public Page VisiblePage => App == null ? null : Screen.VisiblePage(App, Popups());

        public Screen Screen => Screen.Read(VisiblePage);

        /// <summary>
        /// Runs the app's pending work until it is quiet, raising Appearing/Disappearing as the visible page changes.
        /// </summary>
        public void Settle(double quietSeconds = 0.3)
        {
            // Appearing and Disappearing come only from this loop, which follows at most 20 page
            // changes per call, rather than from platform renderers.
            for (var i = 0; i < 20; i++)
            {
                // A request still on its way is work the app waits for (a slow first answer of a
                // cold server too): what comes back may change the screen.
                do
                    Loop.RunUntilIdle(TimeSpan.FromSeconds(quietSeconds), TimeSpan.FromSeconds(20));
                while (RoutingHandler.InFlight > 0 && Loop.RunUntil(() => RoutingHandler.InFlight == 0, TimeSpan.FromSeconds(20)));
                var page = VisiblePage;
                if (page == Shown)
                    return;
                var old = Shown;
                Shown = page;
                old?.SendDisappearing();
                if (page != null)
                {
                    // On a device the renderers set IsPlatformEnabled when they attach; here it is
                    // set by hand on the new page and every ancestor before Appearing is raised.
                    for (Element e = page; e != null; e = e.Parent)
                        if (e is VisualElement v)
                            v.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
            }
        }

        /// <summary>
        /// Runs one command line and returns what the phone shows afterwards.
        /// </summary>
        public string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return "";
            var space = line.IndexOf(' ');
            var command = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            string error = null;
            switch (command.ToLowerInvariant())
            {
                case "show":
                    break;
                case "tap":
                    var item = Screen.Find(rest);
                    if (item == null)
                        error = $"nothing to tap: {rest}";
                    else
                        item.Tap();
                    break;
                case "item":
                    var row = int.TryParse(rest, out var n) ? Screen.Items.FirstOrDefault(i => i.Row == n && i.Tap != null) : null;
                    if (row == null)
                        error = $"no row {rest}";
                    else
                        row.Tap();
                    break;
                case "type":
                    error = Type(rest);
                    break;
                case "tab":
                    var tabs = Containers().OfType<TabbedPage>().FirstOrDefault();
                    if (tabs == null || !int.TryParse(rest, out var t) || t < 1 || t > tabs.Children.Count)
                        error = $"no tab {rest}";
                    else
                        tabs.CurrentPage = tabs.Children[t - 1];
                    break;
                case "menu":
                    var menu = Containers().OfType<MasterDetailPage>().FirstOrDefault();
                    if (menu == null)
                        error = "no menu";
                    else
                        menu.IsPresented = !menu.IsPresented;
                    break;
                case "back":
                    Back();
                    break;
                case "answer":
                    if (!Dialogs.Answer(rest))
                        error = "no dialog open";
                    break;
                case "wait":
                    // Only the simulated clock moves: timers due in the span fire, but no real
                    // time passes.
                    Loop.Advance(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
                default:
                    if (Commands.TryGetValue(command, out var action))
                        action(rest);
                    else
                        error = $"unknown command: {command}";
                    break;
            }
            Settle();
            return (error == null ? "" : $"?? {error}\n") + Screen.Render(Dialogs.Open);
        }

        string Type(string rest)
        {
            var screen = Screen;
            // The target is the longest leading part of the line that names an input.
            var words = rest.Split(' ');
            for (var k = words.Length - 1; k >= 1; k--)
            {
                var input = screen.FindInput(string.Join(" ", words.Take(k)));
                if (input == null)
                    continue;
                var text = string.Join(" ", words.Skip(k));
                switch (input.Target)
                {
                    case Entry entry:
                        entry.Text = text;
                        break;
                    case Editor editor:
                        editor.Text = text;
                        break;
                    case SearchBar search:
                        search.Text = text;
                        break;
                    case SearchBox box:
                        box.Page.OnSearchTextChanged?.Invoke(text);
                        break;
                }
                return null;
            }
            return $"no input: {rest}";
        }

        IEnumerable<Page> Containers()
        {
            var page = App?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App?.MainPage;
            while (page != null)
            {
                yield return page;
                page = page is MasterDetailPage md ? md.Detail : page is IPageContainer<Page> c && c.CurrentPage != page ? c.CurrentPage : null;
            }
        }

        void Back()
        {
            if (Popups()?.Count > 0 && PopPopup != null)
            {
                PopPopup();
                return;
            }
            var menu = Containers().OfType<MasterDetailPage>().FirstOrDefault();
            if (menu != null && menu.IsPresented)
            {
                menu.IsPresented = false;
                return;
            }
            if (VisiblePage?.SendBackButtonPressed() == true)
                return;
            var navigation = Containers().OfType<NavigationPage>().LastOrDefault();
            if (navigation != null && navigation.StackDepth > 1)
                navigation.PopAsync();
            else if (App?.MainPage?.Navigation.ModalStack.Count > 0)
                App.MainPage.Navigation.PopModalAsync();
            else
                Console.WriteLine("[phone] back leaves the app");
        }
    }
}
