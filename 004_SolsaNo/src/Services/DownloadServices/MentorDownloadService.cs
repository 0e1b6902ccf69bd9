/*
 * Hands a downloaded mentor to the mentor service rather than to a DAL, implementing the download
 * interface directly instead of deriving from the base service.
 */
using System;
using System.Threading.Tasks;
using SolsaNo.Models;
using SolsaNo.Services.DownloadServices.Interface;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services.DownloadServices
{
    /// <summary>
    /// Stores the downloaded mentor through IMentorService, which announces it.
    /// </summary>
    public class MentorDownloadService : IDownloadDataService
    {
        private readonly IMentorService mentorService;

        public MentorDownloadService(IMentorService mentorService)
        {
            this.mentorService = mentorService;
        }

        /// <summary>
        /// Matches on type alone; the property name is not checked.
        /// </summary>
        public bool IsMatch(Type type, string name)
        {
            return type == typeof(Mentor);
        }

        /// <summary>
        /// A value that is not a Mentor reaches SetMentor as null. The result is true in every
        /// case, so this service never marks a refresh as failed.
        /// </summary>
        public Task<bool> DownloadAsync(object data = null, DateTimeOffset? dateTime = null)
        {
            mentorService.SetMentor(data as Mentor);

            return Task.FromResult(true);
        }
    }
}
