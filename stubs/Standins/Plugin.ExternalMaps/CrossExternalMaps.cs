// Stand-in for Plugin.ExternalMaps: the phone stand-in sets Current to its own maps app.
using System;
using Plugin.ExternalMaps.Abstractions;

namespace Plugin.ExternalMaps
{
    public static class CrossExternalMaps
    {
        static IExternalMaps current;

        public static IExternalMaps Current
        {
            get => current ?? throw new InvalidOperationException("no device: CrossExternalMaps.Current is not set");
            set => current = value;
        }
    }
}

namespace Plugin.ExternalMaps.Abstractions
{
    public interface IExternalMaps
    {
        System.Threading.Tasks.Task<bool> NavigateTo(string name, string street, string city, string state, string zip, string country);
    }
}
