/*
 * Read-only person data: identifier, first and last name, picture URI.
 */
using System;

namespace WelraLia.Core.Models
{
    public interface IPerson
    {
        Guid Id { get; }

        string FirstName { get; }

        string LastName { get; }

        string PictureUri { get; }
    }
}
