/*
 * Holds the insight service the host assigns; null until it is set.
 */
using WelraLia.Core.Services.Interfaces;

namespace WelraLia.Core
{
    public static class WelraLiaCore
    {
        public static IWelraLiaCoreInsight Insight { get; set; }
    }
}
