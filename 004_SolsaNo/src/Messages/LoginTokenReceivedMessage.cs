/*
 * Message carrying a login token Guid from its sender. Being internal, it can only be constructed
 * within this assembly.
 */
using System;

namespace SolsaNo.Messages
{
    internal class LoginTokenReceivedMessage : MvxMessage
    {
        public Guid LoginToken { get; set; }

        public LoginTokenReceivedMessage(object sender, Guid loginToken) : base(sender)
        {
            LoginToken = loginToken;
        }
    }
}
