/*
 * Sends email; the recipients, subject and body all default to null.
 */
namespace SolsaNo.Services.Interfaces
{
    public interface IEmailService
    {
        void Send(string[] to = null, string[] cc = null, string[] bcc = null, string subject = null, string body = null);
    }
}
