/*
 * Builds display strings from person data: a full name from trimmed first and last names, initials
 * from their first letters, and a multi-line address from optional parts. Blank or whitespace-only
 * parts are skipped throughout, so a missing name part adds no stray separator.
 */
using System.Text;
using WelraLia.Core.Models;

namespace WelraLia.Core.Extensions
{
    public static class PersonExtensions
    {
        public static string GetFullName(this IPerson person)
        {
            var fullName = string.Empty;
            if (!string.IsNullOrWhiteSpace(person.FirstName))
            {
                fullName = person.FirstName.Trim();
            }

            if (!string.IsNullOrWhiteSpace(person.LastName))
            {
                // The space is added only after a first name, so a last name alone has no leading
                // space.
                if (fullName.Length > 0)
                {
                    fullName = fullName + " " + person.LastName.Trim();
                }
                else
                {
                    fullName = person.LastName.Trim();
                }
            }

            return fullName;
        }

        public static string FormatAddress(
            string address1,
            string address2,
            string city,
            string state,
            string zip,
            string country)
        {
            if (string.IsNullOrWhiteSpace(address1)
                && string.IsNullOrWhiteSpace(address2)
                && string.IsNullOrWhiteSpace(city)
                && string.IsNullOrWhiteSpace(state)
                && string.IsNullOrWhiteSpace(zip)
                && string.IsNullOrWhiteSpace(country))
            {
                // All-blank input returns null rather than an empty string.
                return null;
            }

            var addressLines = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(address1))
            {
                addressLines.AppendLine(address1);
            }

            if (!string.IsNullOrWhiteSpace(address2))
            {
                addressLines.AppendLine(address2);
            }

            if (!string.IsNullOrWhiteSpace(city)
                || !string.IsNullOrWhiteSpace(state)
                || !string.IsNullOrWhiteSpace(zip))
            {
                // Any one of city, state or zip produces the whole line with its comma and spaces,
                // e.g. city "Springfield" alone gives "Springfield,  ".
                addressLines.AppendLine(string.Format("{0}, {1} {2}", city ?? string.Empty, state ?? string.Empty, zip ?? string.Empty));
            }

            if (!string.IsNullOrWhiteSpace(country))
            {
                addressLines.AppendLine(country);
            }

            // Removes trailing '\n' characters left by the last AppendLine call.
            return addressLines.ToString().TrimEnd('\n');
        }

        public static string GetInitials(this IPerson person)
        {
            // A null person yields an empty string here, whereas GetFullName would throw on member
            // access.
            if (person == null)
            {
                return string.Empty;
            }

            var initials = "";
            if (!string.IsNullOrWhiteSpace(person.FirstName))
            {
                // TrimStart makes index 0 the first visible character, and the whitespace check
                // guarantees one exists; " ada" and "lovelace" give "AL".
                initials = initials + person.FirstName.TrimStart()[0];
            }

            if (!string.IsNullOrWhiteSpace(person.LastName))
            {
                initials = initials + person.LastName.TrimStart()[0];
            }

            // ToUpper follows the current culture's casing rules.
            return initials.ToUpper();
        }
    }
}
