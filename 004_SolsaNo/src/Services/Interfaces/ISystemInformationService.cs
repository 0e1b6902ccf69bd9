/*
 * Exposes device information as an untyped object, plus whether push is allowed.
 */
namespace SolsaNo.Services.Interfaces
{
    public interface ISystemInformationService
    {
        object GetDeviceInfo();
        bool IsPushAllowed();
    }
}
