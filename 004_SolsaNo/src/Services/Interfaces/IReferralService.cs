/*
 * Declares one parameterless async call returning referral credit counts.
 */
using System.Threading.Tasks;

using SolsaNo.Models;

namespace SolsaNo.Services.Interfaces
{
	public interface IReferralService
	{
		Task<ReferralCreditsCountDto> GetReferralCredits();
	}
}
