/*
 * Carries the text message of a recipe report.
 */
namespace SolsaNo.DTO
{
    public class ReportRecipeDto
    {
        public string Message { get; set; }
    }
}
