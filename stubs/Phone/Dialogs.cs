// Part of the phone stand-in: the dialogs the phone shows, answered with "answer TEXT".
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SolsaNo.Phone
{
    public class Dialogs
    {
        readonly List<(string text, Action<string> answer)> open = new List<(string, Action<string>)>();

        public IEnumerable<string> Open
        {
            get { lock (open) return open.Select(d => d.text).ToList(); }
        }

        /// <summary>
        /// Shows a dialog; <paramref name="answer"/> gets the text of the next "answer" command.
        /// </summary>
        public void Show(string text, Action<string> answer)
        {
            lock (open)
                open.Add((text, answer));
        }

        public bool Answer(string text)
        {
            (string text, Action<string> answer) dialog;
            lock (open)
            {
                if (open.Count == 0)
                    return false;
                dialog = open[0];
                open.RemoveAt(0);
            }
            dialog.answer(text);
            return true;
        }

        /// <summary>
        /// Takes the alerts, action sheets and prompts that Forms pages send to their platform.
        /// </summary>
        public void ListenToPages()
        {
            // Any answer that is not the cancel button accepts, and with no cancel button every
            // answer accepts, while Android offers only the buttons.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
                Show(Describe(a.Title, a.Message, a.Accept, a.Cancel), answer => a.SetResult(a.Cancel == null || !Same(answer, a.Cancel))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
                Show(Describe(a.Title, null, new[] { a.Destruction }.Concat(a.Buttons ?? new string[0]).Append(a.Cancel).ToArray()),
                    answer => a.SetResult(new[] { a.Destruction, a.Cancel }.Concat(a.Buttons ?? new string[0]).FirstOrDefault(b => Same(answer, b)) ?? answer)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, a) =>
                Show(Describe(a.Title, a.Message, a.Accept, a.Cancel) + $" <{a.Placeholder}: {a.InitialValue}>",
                    answer => a.SetResult(Same(answer, a.Cancel) ? null : answer)));
        }

        public static bool Same(string a, string b) => b != null && string.Equals(a?.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        public static string Describe(string title, string message, params string[] buttons) =>
            string.Join(" ", new[] { title, message }.Where(s => !string.IsNullOrEmpty(s)))
            + " " + string.Join(" ", buttons.Where(b => !string.IsNullOrEmpty(b)).Select(b => $"[{b}]"));
    }
}
