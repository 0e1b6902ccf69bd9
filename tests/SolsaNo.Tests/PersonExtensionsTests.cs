/*
 * Checks the person extension helpers against table-driven cases: full names and initials built
 * from a small local IPerson, and the static address formatter that joins address parts line by
 * line.
 */
using System;
using WelraLia.Core.Extensions;
using WelraLia.Core.Models;
using Xunit;

namespace SolsaNo.Tests
{
    public class PersonExtensionsTests
    {
        /// <summary>
        /// A minimal IPerson with settable properties, so each case sets only the first and last
        /// names and leaves the rest at their defaults.
        /// </summary>
        class Person : IPerson
        {
            public Guid Id { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string PictureUri { get; set; }
        }

        /// <summary>
        /// The cases expect each part trimmed and blank or null parts dropped, so a lone space with
        /// a null yields an empty string rather than a space.
        /// </summary>
        [Theory]
        [InlineData(" Ada ", " Lovelace ", "Ada Lovelace")]
        [InlineData(null, "Lovelace", "Lovelace")]
        [InlineData("Ada", "  ", "Ada")]
        [InlineData(" ", null, "")]
        public void GetFullName_JoinsTrimmedParts(string first, string last, string expected)
        {
            Assert.Equal(expected, new Person { FirstName = first, LastName = last }.GetFullName());
        }

        /// <summary>
        /// The cases expect the first non-space letter of each name, upper-cased: "  ada" with no
        /// last name gives "A".
        /// </summary>
        [Theory]
        [InlineData("ada", "lovelace", "AL")]
        [InlineData("  ada", null, "A")]
        [InlineData(null, " ", "")]
        public void GetInitials_TakesFirstLetters(string first, string last, string expected)
        {
            Assert.Equal(expected, new Person { FirstName = first, LastName = last }.GetInitials());
        }

        [Fact]
        public void GetInitials_OfNoPerson_IsEmpty()
        {
            // A null person goes through the extension call and is expected to give an empty
            // string rather than throw.
            Assert.Equal(string.Empty, ((IPerson)null).GetInitials());
        }

        /// <summary>
        /// Street lines, the city line and the country each get their own line; when state is
        /// missing the city line keeps its comma and both spaces, and when every part is blank the
        /// expected result is null.
        /// </summary>
        [Theory]
        [InlineData("1 Main St", "Apt 2", "Springfield", "IL", "62701", "USA", "1 Main St\nApt 2\nSpringfield, IL 62701\nUSA")]
        [InlineData("1 Main St", null, null, " ", null, "USA", "1 Main St\nUSA")]
        [InlineData(null, null, "Springfield", null, "62701", null, "Springfield,  62701")]
        [InlineData(" ", null, "", null, null, " ", null)]
        public void FormatAddress_PutsPartsOnLines(string address1, string address2, string city, string state, string zip, string country, string expected)
        {
            Assert.Equal(expected, PersonExtensions.FormatAddress(address1, address2, city, state, zip, country));
        }
    }
}
