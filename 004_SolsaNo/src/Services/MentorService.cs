/*
 * Fetches mentors from the API and keeps the user's current mentor in local settings.
 * GetMentorByCode and ConnectToMentor pass straight through to the API. RefreshMentor fetches by
 * Id and hands the result to SetMentor, which stores it and publishes a mentor-changed message on
 * the injected hub. GetMyMentor and IsMentorSubscribed read only the stored mentor, so they
 * reflect the last SetMentor.
 */
using System;
using SolsaNo.Services.Interfaces;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.DAL.Interfaces;
using TinyMessenger;
using System.Threading.Tasks;
using SolsaNo.Messages;
using Newtonsoft.Json;
using System.Security.Cryptography;
using TochiCoreApi.Dtos;

namespace SolsaNo.Services
{
    public class MentorService : IMentorService
    {
        private readonly ITochiApi iTochiApi;
        private readonly IUserService userService;
        private readonly ILocalSettings settings;
        private readonly ITinyMessengerHub messenger;

        public MentorService(
            ITochiApi iTochiApi,
            IUserService userService,
            ILocalSettings settings,
            ITinyMessengerHub messenger)
        {
            this.iTochiApi = iTochiApi;
            this.userService = userService;
            this.settings = settings;
            this.messenger = messenger;
        }

        public async Task<Mentor> GetMentorByCode(string mentorCode)
        {
            return await iTochiApi.GetMentorByCode(mentorCode);
        }

        public async Task<User> ConnectToMentor(Guid userId, string mentorCode)
        {
            var response = await iTochiApi.ConnectToMentor(new ConnectToMentorDto()
            {
                UserId = userId.ToString(),
                MentorCode = mentorCode
            });
            
            return response;
        }

        public async Task<Mentor> RefreshMentor(Guid mentorId)
        {
            Mentor mentor = null;

            // An empty Id skips the request and returns null, leaving the stored mentor unchanged.
            if (mentorId != Guid.Empty)
            {
                mentor = await iTochiApi.GetMentorById(mentorId);
                SetMentor(mentor);
            }

            return mentor;
        }

        public Mentor GetMyMentor()
        {
            return settings.MyMentor;
        }

        public bool IsMentorSubscribed()
        {

            // Active through the whole expiry day: an expiry on the 10th stays true until midnight
            // at the start of the 11th, local time.
            if (settings.MyMentor.MentorSubscriptionExpirationDate.Date.AddDays(1) > DateTime.Now)
            {
                return true;
            }
            return false;
        }

        public void SetMentor(Mentor mentor)
        {
            // A null mentor is ignored, so the stored mentor is not cleared here and no message
            // goes out.
            if (mentor != null)
            {
                settings.MyMentor = mentor;
                messenger.Publish(new MentorChangedMessage(this, mentor));
            }
        }
    }
}
