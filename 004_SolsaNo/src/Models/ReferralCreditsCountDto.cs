namespace SolsaNo.Models
{
    /// <summary>
    /// The current user's referral standing, as the referral page shows it.
    /// </summary>
    public class ReferralCreditsCountDto
    {
        public int CreditsCount { get; set; }

        public int FreeMonths { get; set; }

        public int ShareCreditCount { get; set; }
    }
}
