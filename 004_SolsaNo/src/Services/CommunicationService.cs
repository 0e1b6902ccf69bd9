/*
 * Opens the device's phone dialer, SMS composer, email composer and external maps through the
 * Messaging and ExternalMaps plugins. The mentor shortcuts read the stored mentor from the mentor
 * service and pass its phone number or email to the general Call, Text and Email methods. Each
 * send checks the plugin's capability flag first and does nothing when the device can't do it;
 * only Email reports this, by returning false. The user and mentor services are resolved from the
 * FreshMvvm container at construction, so they must be registered before this class is built.
 */
using Plugin.ExternalMaps;
using Plugin.Messaging;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;
using FreshMvvm;

namespace SolsaNo.Services
{
    public class CommunicationService : ICommunicationService
    {
        private readonly IUserService userService;
        private readonly IMentorService mentorService;

        public CommunicationService()
        {
            userService = FreshIOC.Container.Resolve<IUserService>();
            mentorService = FreshIOC.Container.Resolve<IMentorService>();
        }

        public void CallMyMentor()
        {
            var mentor = mentorService.GetMyMentor();
            // The display name is the first and last names joined with no space, e.g. "Ann" and
            // "Lee" give "AnnLee".
            Call(mentor.FirstName + mentor.LastName, mentor.MentorPhoneNumber);
        }

        public void TextMyMentor()
        {
            var mentor = mentorService.GetMyMentor();
            Text(string.Empty, mentor.MentorPhoneNumber);
        }

        public bool EmailMyMentor()
        {
            var mentor = mentorService.GetMyMentor();
            return Email(mentor.MentorEmail);
        }

        

        public void Call(string name, string number)
        {
            if (CrossMessaging.Current.PhoneDialer.CanMakePhoneCall)
                CrossMessaging.Current.PhoneDialer.MakePhoneCall(number, name);
        }

        public void Text(string body, string number)
        {
            if (CrossMessaging.Current.SmsMessenger.CanSendSms)
                CrossMessaging.Current.SmsMessenger.SendSms(number, body);
        }

        public void ShowMap(string name, string street, string city, string state, string zip, string country )
        {
            CrossExternalMaps.Current.NavigateTo(name, street, city, state, zip, country);
        }

        public bool Email(string to, string cc = null, string subject = "", string body = "", bool isHtml = false)
        {
            var emailMessenger = CrossMessaging.Current.EmailMessenger;

            if (emailMessenger.CanSendEmail)
            {
                var email = new EmailMessageBuilder()
                    .To(to)
                    .Cc(cc)
                    .Subject(subject)
                    .Body(isHtml ? null : body)
                    .BodyAsHtml(isHtml ? body : null)
                    .Build();
                emailMessenger.SendEmail(email);
                return true;
            }
            return false;
        }
    }
}
