// Stand-in for Acr.UserDialogs.Infrastructure.Log: debug lines go to standard error, the phone's log.
using System;

namespace Acr.UserDialogs.Infrastructure
{
    public static class Log
    {
        public static void Debug(string tag, string message)
        {
            Console.Error.WriteLine($"[debug] {tag}: {message}");
        }
    }
}
