/*
 * Event tracking with or without properties, user identification with profile and mentor fields,
 * and registering super properties.
 */
using System;

namespace SolsaNo.Services.Interfaces
{
    public interface IMixpanelService
    {
        void Track(string @event);
        void Track(string @event, object properties);
        void Identify(string userId, string firstName, string lastName, string email, DateTimeOffset? DateCreated, bool isMentor, string myMentorId);
        void RegisterSuperProperties(object properties);
    }
}
