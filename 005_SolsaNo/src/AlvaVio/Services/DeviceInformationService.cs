/*
 * Exposes the current device to shared code by calling DeviceHelper.GetDevice on each read of
 * Device.
 */
using Android.Runtime;
using SolsaNo.Droid.Helpers;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;

namespace AlvaVio.Services
{
    [Preserve(AllMembers = true)]
    public class DeviceInformationService : IDeviceInformationService
    {
        public Device Device => DeviceHelper.GetDevice();
    }
}
