/*
 * Analytics contract: identify a user with profile and mentor details, record the current screen,
 * and track named events with arbitrary properties.
 */
using System;

namespace SolsaNo.Services
{
    public interface IFireAnalyticsService
    {
        void Identify(string userId, string firstName, string lastName, string email, DateTimeOffset? DateCreated, bool isMentor, string myMentorId);
        void SetScreen(string screenName, string screenClassName);
        void Track(string @event, object properties);
    }
}
