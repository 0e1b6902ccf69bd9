/*
 * Message carrying the ContactGroup whose members are to be selected; the group is fixed at
 * construction.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class SelectGroupMembersMessage : MvxMessage
    {
        public SelectGroupMembersMessage(object sender, ContactGroup contactGroup) : base(sender)
        {
            ContactGroup = contactGroup;
        }

        public ContactGroup ContactGroup { get; }
    }
}
