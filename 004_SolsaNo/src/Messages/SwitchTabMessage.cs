/*
 * Message naming the target tab by a System.Type rather than by an index.
 */
using System;

namespace SolsaNo.Messages
{
    public class SwitchTabMessage : MvxMessage
    {
        public Type Type { get; set; }

        public SwitchTabMessage(object sender, Type type) : base(sender)
        {
            Type = type;
        }
    }
}
