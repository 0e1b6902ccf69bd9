/*
 * One question of a FAQ category, with the text of its answer.
 */
namespace TochiCoreApi.Dtos
{
    public class FAQQuestionDto
    {
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
