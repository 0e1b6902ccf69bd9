/*
 * Turns incoming push payloads into in-app messages. The constructor fills the inherited
 * pushFunctions table, one handler per content type. Each handler deserializes the JSON under the
 * "Content" key into a model and publishes it through Messenger. Contact pushes also show a toast
 * on the main thread when PushType parses to Connect. The toast's Show action switches to the
 * contact list tab and then publishes a view change for that contact.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using FreshMvvm;
using Newtonsoft.Json;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels;
using SolsaNo.Services.Base;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SolsaNo.Services
{
    public class PushService : BasePushService
    {

        public PushService()
        {
            // The keys are ContentType values, so each push content type is paired with exactly
            // one handler below.
            pushFunctions = new Dictionary<BasePushService.ContentType, Action<IDictionary<string, string>>>
            {
                {ContentType.User, SendUser},
                {ContentType.Contact, SendContact},
                {ContentType.Mentor, SendMentor }
            };

        }

        private void SendUser(IDictionary<string, string> pushData)
        {
            // The indexer throws if the payload has no "Content" key, and deserialization fails on
            // JSON that does not match User.
            var user = JsonConvert.DeserializeObject<User>(pushData["Content"]);

            Messenger.Instance.Publish(new UserChangedMessage(this, user));
        }
        private void SendContact(IDictionary<string, string> pushData)
        {
            var contact = JsonConvert.DeserializeObject<Contact>(pushData["Content"]);

            Messenger.Instance.Publish(new AddContactMessage(this, contact));
            // If PushType is missing, pushType stays null. TryParse then fails and leaves 0, so
            // the toast appears only when the parsed number equals Connect.
            pushData.TryGetValue("PushType", out var pushType);
            int.TryParse(pushType, out var pushTypeInt);

            if ((PushActions) pushTypeInt == PushActions.Connect)
            {
                // The toast is raised through Device.BeginInvokeOnMainThread, so the dialog is
                // shown on the UI thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.Toast(new ToastConfig($"{contact.FullName} just connected to you!")
                    {
                        Action = new ToastAction
                        {
                            Text = "Show",
                            Action = () =>
                            {
                                // The tab switch is published before the contact view change, so
                                // the list page is selected when the contact is requested.
                                Messenger.Instance.Publish(new SwitchTabMessage(this, typeof(ContactListPageModel)));
                                Messenger.Instance.Publish(new ContactViewChangedMessage(this, contact.UserId));
                            }

                        },
                        Duration = TimeSpan.FromSeconds(3)
                    });
                });
            }
        }

        private void SendMentor(IDictionary<string, string> pushData)
        {
            var mentor = JsonConvert.DeserializeObject<Mentor>(pushData["Content"]);
            Messenger.Instance.Publish(new MentorChangedMessage(this, mentor));


        }
    }
}
