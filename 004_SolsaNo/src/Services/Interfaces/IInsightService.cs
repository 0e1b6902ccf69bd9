/*
 * Reports warnings and errors, each with an optional exception, and identifies a user; the
 * identity fields are read-only properties.
 */
using System;

namespace SolsaNo.Services.Interfaces
{
    public interface IInsightService
    {
		void ReportWarning(Exception exception = null);
		void ReportError(Exception exception = null);
		void Identify(string userId, string email, string firstName, string lastName);
		string UserId { get; }
		string Email { get; }
		string FirstName { get; }
		string LastName { get; }
    }
}
