/*
 * Reports errors to App Center Crashes, tagged with the user details set by Identify. Until
 * Identify runs, the properties dictionary is null and errors go untagged; after that, each report
 * carries UserId, Email, FirstName and LastName. Warnings take the same path as errors. Instance
 * resolves the registered service from the container on every access.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    public class InsightService : IInsightService
    {
        private IDictionary<string, string> user;
        public static IInsightService Instance => FreshIOC.Container.Resolve<IInsightService>();

        public string UserId { get; private set; }
        public string Email { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }


        public void ReportError(Exception exception = null)
        {
            Crashes.TrackError(exception, user);
        }

        public void ReportWarning(Exception exception = null)
        {
            ReportError(exception);
        }

        public void Identify(string userId, string email, string firstName, string lastName)
        {
            UserId = userId;
            Email = email;
            FirstName = firstName;
            LastName = lastName;

            // Each call replaces the tags as a whole, so the latest identity applies to every
            // later report.
            user = new Dictionary<string, string>()
            {
                {  "UserId", UserId.ToString()},
                {  "Email", Email },
                {  "FirstName", FirstName  },
                {  "LastName", LastName  },
            };
        }
    }
}
