/*
 * Message carrying the updated oil list; the property is get-only but shares the sender's List
 * instance.
 */
using SolsaNo.Models;
using System.Collections.Generic;

namespace SolsaNo.Messages
{
    public class OilsUpdatedMessage : MvxMessage
    {
        public OilsUpdatedMessage(object sender, List<Oil> oils) : base(sender)
        {
            Oils = oils;
        }

        public List<Oil> Oils { get; }
    }
}
