/*
 * Sends app analytics to Firebase Analytics on Android. The constructor gets the FirebaseAnalytics
 * instance for the current app context. Screen changes, named events and user identity are then
 * turned into Firebase calls. Track reads an arbitrary object's public properties by reflection
 * and copies their values into a Bundle. Identify attaches the user id and profile fields as
 * string user properties.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.OS;
using Android.Runtime;
using Firebase.Analytics;
using Newtonsoft.Json;
using SolsaNo.Services;
using Plugin.CurrentActivity;

namespace SolsaNo.Droid.Services
{
    internal class FireAnalyticsService : IFireAnalyticsService
    {
        private FirebaseAnalytics firebaseAnalytics;

        public FireAnalyticsService()
        {
            firebaseAnalytics = FirebaseAnalytics.GetInstance(CrossCurrentActivity.Current.AppContext);
        }

        public void SetScreen(string screenName, string screenClassName)
        {
            // SetCurrentScreen is gone from Firebase Analytics; a screen_view event carries the same.
            Bundle bundle = new Bundle();
            bundle.PutString("screen_name", screenName);
            bundle.PutString("screen_class", screenClassName);
            firebaseAnalytics.LogEvent("screen_view", bundle);
        }

        public void Track(string @event, object properties)
        {
            Bundle bundle = new Bundle();

            // Indexed properties are excluded because GetValue without index arguments cannot read
            // them. For new { Count = 3, Name = "x" } this yields Count and Name.
            var props = properties.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToList();

            foreach (var prop in props)
            {
                var value = prop.GetValue(properties);

                // This matches on the boxed runtime type. A null, float, decimal or DateTime value
                // matches no case and is left out of the bundle.
                switch (value)
                {
                    case string s:
                        bundle.PutString(prop.Name, s);
                        break;
                    case double d:
                        bundle.PutDouble(prop.Name, d);
                        break;
                    case int i:
                        bundle.PutInt(prop.Name, i);
                        break;
                    case long l:
                        bundle.PutLong(prop.Name, l);
                        break;
                    case bool b:
                        bundle.PutBoolean(prop.Name, b);
                        break;
                    default:
                        break;
                }
                
            }


            // Firebase drops event names with spaces, e.g. "Connected to Mentor".
            firebaseAnalytics.LogEvent(@event.Replace(' ', '_'), bundle);
        }

        public void Identify(string userId, string firstName, string lastName, string email, DateTimeOffset? DateCreated, bool isMentor, string myMentorId)
        {
            firebaseAnalytics.SetUserId(userId);
            firebaseAnalytics.SetUserProperty("firstName", firstName);
            firebaseAnalytics.SetUserProperty("lastName", lastName);
            firebaseAnalytics.SetUserProperty("email", email);
            // The "o" round-trip format gives an ISO 8601 string with its offset. A null
            // DateCreated passes null as the property value.
            firebaseAnalytics.SetUserProperty("DateCreated", DateCreated?.ToString("o"));
            // bool.ToString gives "True" or "False", so the property holds those capitalised
            // strings.
            firebaseAnalytics.SetUserProperty("isMentor", isMentor.ToString());
            firebaseAnalytics.SetUserProperty("myMentorId", myMentorId);
        }
    }
}
