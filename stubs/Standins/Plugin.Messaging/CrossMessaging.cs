// Stand-in for Plugin.Messaging: the phone stand-in sets Current to its own dialer, SMS and e-mail apps.
using System;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        static IMessaging current;

        public static IMessaging Current
        {
            // Unset, this getter throws. The library's getter creates the platform implementation
            // itself and has no setter.
            get => current ?? throw new InvalidOperationException("no device: CrossMessaging.Current is not set");
            set => current = value;
        }
    }

    public interface IMessaging
    {
        IPhoneCallTask PhoneDialer { get; }
        ISmsTask SmsMessenger { get; }
        IEmailTask EmailMessenger { get; }
    }

    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }
        void MakePhoneCall(string number, string name = null);
    }

    public interface ISmsTask
    {
        bool CanSendSms { get; }
        void SendSms(string recipient, string message);
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }
        void SendEmail(EmailMessage email);
    }
}
