/*
 * Interest is a stored question with a title, response type and sort order. InterestResponse pairs
 * an interest id with a text or yes/no answer.
 */
namespace SolsaNo.Models
{
    public class Interest : DatabaseModel
    {
        public string MentorId { get; set; }

        public string Title { get; set; }

        public InterestResponseType QuestionType { get; set; }

        public int SortOrder { get; set; }
    }

    public class InterestResponse
    {
        public string InterestId { get; set; }

        public string StringValue { get; set; }

        public bool BoolValue { get; set; }
    }
}
