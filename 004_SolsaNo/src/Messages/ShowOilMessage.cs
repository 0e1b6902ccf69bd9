/*
 * Takes the oil as an object and casts it with "as", so any non-Oil argument leaves Oil null.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    internal class ShowOilMessage : MvxMessage
    {
        public Oil Oil { get; set; }

        public ShowOilMessage(object sender, object oil) : base(sender)
        {
            Oil = oil as Oil;
        }
    }
}
