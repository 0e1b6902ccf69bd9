using SolsaNo.Models;

namespace SolsaNo.Services.Interfaces
{
    public interface IDeviceInformationService
    {
        /// <summary>
        /// Device here is SolsaNo.Models.Device, not Xamarin.Forms.Device.
        /// </summary>
        Device Device { get; }
    }
}
