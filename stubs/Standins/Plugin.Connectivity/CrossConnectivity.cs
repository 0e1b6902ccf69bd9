// Stand-in for Plugin.Connectivity: the phone stand-in sets Current to its own network state.
using System;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static IConnectivity current;

        public static IConnectivity Current
        {
            get => current ?? throw new InvalidOperationException("no device: CrossConnectivity.Current is not set");
            set => current = value;
        }
    }

    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
