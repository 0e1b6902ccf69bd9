/*
 * Reads the device address book for ILocalContactService once the contacts permission is granted,
 * and asks for the permission otherwise. A single query over all ContactsContract data rows is
 * grouped by contact id into Contact objects. Each row fills in names, a phone number, an e-mail,
 * a postal address or the photo, chosen by its MIME type. TypeName turns the numeric type codes
 * into labels.
 */
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.Content.PM;
using Android.Provider;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Plugin.CurrentActivity;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Droid.Services
{
    /// <summary>
    /// The phone's address book: one Contact per person with names, numbers, e-mails, postal
    /// addresses and photo, read from ContactsContract's data rows.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LocalContactService : ILocalContactService
    {
        // Phone.TYPE 1-3 and Email.TYPE 1-4.
        static readonly string[] PhoneTypes = { "Other", "Home", "Mobile", "Work" };
        static readonly string[] EmailTypes = { "Other", "Home", "Work", "Other", "Mobile" };

        public IEnumerable<Contact> GetAllContacts()
        {
            var activity = CrossCurrentActivity.Current.Activity;
            if (ContextCompat.CheckSelfPermission(activity, Manifest.Permission.ReadContacts) != Permission.Granted)
            {
                // The address book can be read once the user allows it, on the next call.
                ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.ReadContacts }, 0);
                return Enumerable.Empty<Contact>();
            }

            // Keyed by contact_id, because ContactsContract.Data returns one row per detail rather
            // than one per person.
            var contacts = new Dictionary<long, Contact>();
            // Indexes used below are 0 contact_id, 1 mimetype, 2 data1, 3 data2, 4 data3 and 5
            // data15; what data1 to data3 hold depends on the row's MIME type.
            string[] columns = { "contact_id", "mimetype", "data1", "data2", "data3", "data15" };
            using (var cursor = activity.ContentResolver.Query(ContactsContract.Data.ContentUri, columns, null, null, null))
            {
                while (cursor.MoveToNext())
                {
                    // The first row seen for a contact creates its Contact, so a person who has
                    // only a photo row still gives an entry with no name.
                    if (!contacts.TryGetValue(cursor.GetLong(0), out var contact))
                        contacts[cursor.GetLong(0)] = contact = new Contact();

                    switch (cursor.GetString(1))
                    {
                        case "vnd.android.cursor.item/name":
                            // If a contact has more than one name row, the last one read
                            // overwrites these values.
                            contact.FirstName = cursor.GetString(3);
                            contact.LastName = cursor.GetString(4);
                            break;
                        case "vnd.android.cursor.item/phone_v2":
                            // The first number read, in cursor order, is marked primary; the
                            // address book's own primary flag is not used, and data2 supplies the
                            // type code.
                            contact.PhoneNumbers.Add(new Contact.ContactPhoneNumber { Number = cursor.GetString(2), Type = TypeName(PhoneTypes, cursor.GetInt(3)), Primary = contact.PhoneNumbers.Count == 0 });
                            break;
                        case "vnd.android.cursor.item/email_v2":
                            contact.EmailAddresses.Add(new Contact.ContactEmailAddress { Email = cursor.GetString(2), Type = TypeName(EmailTypes, cursor.GetInt(3)), Primary = contact.EmailAddresses.Count == 0 });
                            break;
                        case "vnd.android.cursor.item/postal-address_v2":
                            contact.Addresses.Add(new Contact.ContactAddress { Address = cursor.GetString(2), Primary = contact.Addresses.Count == 0 });
                            break;
                        case "vnd.android.cursor.item/photo":
                            contact.PictureStream = cursor.GetBlob(5);
                            break;
                    }
                }
            }
            return contacts.Values.ToList();
        }

        static string TypeName(string[] names, int type)
        {
            // Codes outside the array fall back to Other. For example, phone type 2 gives Mobile,
            // while phone type 0 or 7 gives Other, since PhoneTypes has four entries.
            return type > 0 && type < names.Length ? names[type] : "Other";
        }
    }
}
