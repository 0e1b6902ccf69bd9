/*
 * Mentor lookup by code or id, connecting a user by code, and synchronous access to the current
 * mentor and subscription state.
 */
using SolsaNo.Models;
using System;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IMentorService
    {
        Task<Mentor> GetMentorByCode(string mentorCode);
        Task<User> ConnectToMentor(Guid userId, string mentorCode);
        bool IsMentorSubscribed();
        Mentor GetMyMentor();
        Task<Mentor> RefreshMentor(Guid mentorId);
        void SetMentor(Mentor mentor);
    }
}
