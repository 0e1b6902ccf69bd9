/*
 * Declares sharing of plain text, or of HTML with a subject.
 */
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IShareService
    {
        Task ShareText(string text);
		/// <summary>
		/// text defaults to null, so the plain version is optional.
		/// </summary>
		Task ShareHtml(string subject, string html, string text = null);
    }
}
