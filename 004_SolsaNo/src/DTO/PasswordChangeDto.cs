/*
 * Holds a user's Id with the current and new password for a change.
 */
using System;
namespace SolsaNo.DTO
{
    public class PasswordChangeDto
    {
        public Guid UserId { get; set; }
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
