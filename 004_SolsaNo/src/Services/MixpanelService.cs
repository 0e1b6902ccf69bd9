/*
 * Sends each analytics event and user identity to three places: a Firebase analytics service, a
 * Mixpanel client and App Center Analytics. The constructor builds the Mixpanel client and
 * installs JSON serialization and HTTP posting hooks that report success as a bool. Identify
 * stores the user id as the distinct id that later Track calls send, and builds a string map of
 * user fields that every App Center event copies. Track goes to Firebase first, then to Mixpanel
 * only on production, then to App Center, and reports failures in the last two to the insight
 * service. Until Identify runs, distinctId is null and the user map is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using FreshMvvm;
using Microsoft.AppCenter.Analytics;
using Mixpanel;
using Newtonsoft.Json;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
	public class MixpanelService : IMixpanelService
	{
        /// <summary>
        /// Resolved from the FreshIOC container on every access, so it returns whatever instance is
        /// registered for IMixpanelService.
        /// </summary>
        public static IMixpanelService Current => FreshIOC.Container.Resolve<IMixpanelService>();
        
		private MixpanelClient client;
		private string distinctId;
        
        /// <summary>
        /// Copied into every App Center event. Identify replaces it only after its Mixpanel people
        /// call completes, so events tracked in between still carry the previous fields.
        /// </summary>
        private IDictionary<string, string> user = new Dictionary<string, string>();
        private readonly IInsightService insightService;
        private readonly IFireAnalyticsService firebaseAnalytics;

        public MixpanelService(ISystemInformationService systemInformationService, IInsightService insightService, IFireAnalyticsService firebaseAnalytics)
        {
            this.firebaseAnalytics = firebaseAnalytics;
			var httpClient = new HttpClient();
			client = new MixpanelClient("YOUR_MIXPANEL_TOKEN", deviceInfo: systemInformationService.GetDeviceInfo());

			// These hooks are set on MixpanelConfig.Global, so they apply process-wide and are set
			// again by every construction.
			MixpanelConfig.Global.SerializeJsonFn = value => JsonConvert.SerializeObject(value);
			MixpanelConfig.Global.AsyncHttpPostFn = async (url, content) =>
			{
			    try
			    {
			        url = url.Replace("http:", "https:");
			        var httpResult = await httpClient.PostAsync(url, new StringContent(content));
			        if (httpResult.IsSuccessStatusCode)
			            return true;
			        // Any non-success status, or an exception in the catch below, returns false,
			        // so the Mixpanel library sees a failed send rather than an exception.
			        return false;
			    }
			    catch (Exception)
			    {
			        return false;
			    }
			};
			this.insightService = insightService;
		}
        
		public void Track(string @event)
		{
			// Passes an empty anonymous object, so the App Center path still writes a "properties"
			// entry from that object's ToString.
			Track(@event, new { });
		}

		public async void Track(string @event, object properties)
		{
		    // The Firebase call sits outside the try, so a failure there is not reported through
		    // the insight service below.
		    firebaseAnalytics.Track(@event, properties);
		    try
			{
			    // Mixpanel receives events only on production, while App Center receives them in
			    // every build.
			    if(Constants.OnProduction)
				    await client.TrackAsync(@event, distinctId, properties);
				TrackMicrosoftAppCenter(@event, properties);
			}
			catch (Exception e)
			{
				insightService.ReportError(new Exception("Track Event", e));
			}
		}

		private void TrackMicrosoftAppCenter(string @event, object properties)
		{
		    // Copies the user map so that adding "properties" never changes the shared user
		    // fields.
		    var mixdTrack = new Dictionary<string, string>(user);
		    if (properties != null)
		    {
		        // Dictionaries are stored as JSON text. Other objects, such as anonymous types,
		        // are stored as their ToString text, because App Center takes only string values.
		        if (properties is IDictionary)
		            mixdTrack["properties"] = JsonConvert.SerializeObject(properties);
		        else
		        {
		            mixdTrack["properties"] = properties.ToString();
		        }
		    }
		    Analytics.TrackEvent(@event, mixdTrack);
		}

		public async void Identify(string userId, string firstName, string lastName, string email, DateTimeOffset? DateCreated, bool isMentor, string myMentorId)
		{
		    firebaseAnalytics.Identify(userId, firstName, lastName, email, DateCreated, isMentor, myMentorId);
            // Set before the first await, so Track calls made while PeopleSetAsync is pending
            // already use the new id.
            distinctId = userId;

		    var properties = new Dictionary<string, object>
		                     {
		    	                 {"first_name", firstName},
			                     {"last_name", lastName},
			                     {"email", email },
		                         { "IsMentor", isMentor},
		                         { "MyMentorId", myMentorId}
		    };

		    // "created" is sent only when a creation date is given; otherwise the key is left out.
		    if (DateCreated != null)
		        properties["created"] = DateCreated.Value;

            await client.PeopleSetAsync(userId, properties);


            user = new Dictionary<string, string>
		    {
		        { "userId", userId},
		        { "firstName", firstName},
		        { "lastName", lastName},
		        { "email", email},
		        { "isMentor", isMentor.ToString() },
                { "myMentorId", myMentorId }
            };
        }

        public void RegisterSuperProperties(object properties)
        {
            if (!Constants.OnProduction)
                return;
            
        }
 	}
}
