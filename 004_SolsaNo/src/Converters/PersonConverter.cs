/*
 * Converts a User into a SimplePerson that holds only the members IPerson declares, so views
 * expecting that interface can bind to it. Any value that is not a User gives null. Converting
 * back throws.
 */
using System;
using SolsaNo.Models.Interfaces;
using BravoTix.Common.Models;
using Xamarin.Forms;

namespace SolsaNo.Converters
{
    class PersonConverter : IValueConverter
    {
        /// <summary>
        /// A plain copy with settable properties and no change notification; later edits to the
        /// source User do not reach it.
        /// </summary>
        public class SimplePerson : IPerson
        {
            public Guid Id { get; set; }

            public string FirstName { get; set; }

            public string LastName { get; set; }

            public string PictureUri { get; set; }

            public Guid UserId { get; set; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var person = value as User;
            if (person == null)
            {
                return null;
            }
            // Id and UserId both take the user's Id, so the copy reports the same value for each.
            return new SimplePerson
            {
                Id = person.Id,
                FirstName = person.FirstName,
                LastName = person.LastName,
                UserId = person.Id,
                PictureUri = person.PictureUri
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
