/*
 * Extends WelraLia.Core.Models.IPerson, qualified because the names clash, and adds read-only
 * person fields.
 */
using System;

namespace SolsaNo.Models.Interfaces
{
    public interface IPerson : WelraLia.Core.Models.IPerson
    {
        Guid Id { get; }
        string FirstName { get; }
        string LastName { get; }
        string PictureUri { get; }
        Guid UserId { get; }
    }
}
