// Stand-in for Plugin.Badge: the phone stand-in sets Current to its own app-icon badge.
using System;

namespace Plugin.Badge
{
    public static class CrossBadge
    {
        static IBadge current;

        public static IBadge Current
        {
            get => current ?? throw new InvalidOperationException("no device: CrossBadge.Current is not set");
            set => current = value;
        }
    }

    public interface IBadge
    {
        void SetBadge(int badgeNumber);
    }
}
