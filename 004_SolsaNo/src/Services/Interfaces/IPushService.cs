/*
 * Handles a received push given as a string-to-string data dictionary.
 */
using System.Collections.Generic;

namespace SolsaNo.Services.Interfaces
{
    public interface IPushService
    {
        void PushReceived(IDictionary<string, string> pushData);
    }
}
