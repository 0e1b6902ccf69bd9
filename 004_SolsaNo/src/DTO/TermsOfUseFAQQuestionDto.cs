/*
 * An FAQ question whose Question text starts out as "Terms of Use".
 */
using TochiCoreApi.Dtos;

namespace SolsaNo.DTO
{
    public class TermsOfUseFAQQuestionDto : FAQQuestionDto
    {
        public TermsOfUseFAQQuestionDto()
        {
            Question = "Terms of Use";
        }
    }
}
