/*
 * Mentor lookup by code plus connect and change calls; ChangeMentor takes the User first, while
 * ConnectToMentor takes the Mentor first.
 */
using SolsaNo.Models;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IConnectToMentorService
    {
        Task ChangeMentor(User user, Mentor mentor);
        Task ConnectToMentorFromBranchLink(User user, string mentorCode);
        Task<Mentor> LookupMentor(string mentorCode);
        Task ConnectToMentor(Mentor mentor, User user);
    }
}
