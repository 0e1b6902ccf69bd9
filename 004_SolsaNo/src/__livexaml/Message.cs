/*
 * Plain data holders for messages that carry a target id, a byte buffer, a property list and an
 * internal XamlBuffer payload, an event-args type that groups them in a list, and a helper that
 * queues actions on the Xamarin.Forms main thread.
 */
using System;
using System.Collections.Generic;

namespace __livexaml
{
    public class Message
    {
        public string TargetId { get; set; }
        public byte[] Buffer { get; set; }
        public string PropertyList { get; set; }
        public string OriginalTargetId { get; internal set; }
        internal a2.XamlBuffer XamlPayload {
            get;
            set;
        }
    }

    class MessageEventArgs : EventArgs
    {
        public List<Message> Messages { get; set; }
    }

    class MainThread
    {
        public static void Run(Action a)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(a);
        }
    }
}
