// Stand-in for Plugin.Share: the phone stand-in sets Current to its own share sheet, browser and clipboard.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share
{
    public static class CrossShare
    {
        static IShare current;

        public static IShare Current
        {
            get => current ?? throw new InvalidOperationException("no device: CrossShare.Current is not set");
            set => current = value;
        }
    }
}

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
        Task<bool> OpenBrowser(string url);
        bool SupportsClipboard { get; }
        Task<bool> SetClipboardText(string text);
    }

    public class ShareMessage
    {
        public string Text { get; set; }
    }
}
