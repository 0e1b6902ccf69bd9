/*
 * Calls, texts or emails the mentor or a given recipient, and shows an address on a map; only the
 * email calls return a bool.
 */
namespace SolsaNo.Services.Interfaces
{
    public interface ICommunicationService
    {
        void CallMyMentor();
        void TextMyMentor();
        bool EmailMyMentor();
        void Call(string name, string number);
        void Text(string body, string number);
        bool Email(string to, string cc, string subject, string body, bool isHtml);
        void ShowMap(string name, string street, string city, string state, string zip, string country);
    }
}
