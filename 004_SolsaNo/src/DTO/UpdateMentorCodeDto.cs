/*
 * Pairs a user's string Id with a new mentor code.
 */
namespace SolsaNo.DTO
{
    public class UpdateMentorCodeDto
    {
        public string UserId { get; set; }
        public string MentorCode { get; set; }
    }
}
