/*
 * Holds a user's identifier, first and last names, and picture URI kept as a string.
 */
using System;

namespace JalneRo.Dtos
{
    public class User
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PictureUri { get; set; }
    }
}
