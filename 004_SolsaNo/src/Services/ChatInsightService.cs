/*
 * Adapts the chat library's insight interface to this app: errors go to the InsightService
 * resolved from the container, and events, with or without properties, go to Mixpanel's current
 * tracker.
 */
using System;
using WelraLia.Core.Services.Interfaces;

namespace SolsaNo.Services
{
    internal class ChatInsightService : IWelraLiaCoreInsight
    {
        public void TrackError(Exception ex)
        {
            Services.InsightService.Instance.ReportError(ex);
        }

        public void TrackEvent(string @event)
        {
            MixpanelService.Current.Track(@event);
        }

        public void TrackEvent(string @event, object properties)
        {
            MixpanelService.Current.Track(@event, properties);
        }
    }
}
