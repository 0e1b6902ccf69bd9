/*
 * Supplies a token string through a single parameterless GetToken call.
 */
namespace WelraLia.Core.Services.Interfaces
{
    public interface IFcmTokenService
    {
        string GetToken();
    }
}
