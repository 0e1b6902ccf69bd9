/*
 * Records exceptions and named events, events optionally with a properties object.
 */
using System;

namespace WelraLia.Core.Services.Interfaces
{
    public interface IWelraLiaCoreInsight
    {
        void TrackError(Exception ex);

        void TrackEvent(string @event);

        void TrackEvent(string @event, object properties);
    }
}
