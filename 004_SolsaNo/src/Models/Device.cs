using System;

namespace SolsaNo.Models
{
    /// <summary>
    /// A device along with the SNS Arn for AWS push notifications.
    /// </summary>
    public class Device
    {
        #region Properties

        /// <summary>
        /// The Arn (Amazon Resource Name) for the device.
        /// </summary>
        public string Arn { get; set; }

        /// <summary>
        /// The device name.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// The platform that the device operates on.
        /// </summary>
        public Platform Platform { get; set; }

        /// <summary>
        /// The OS name, i.e iOS.
        /// </summary>
        public string OS { get; set; }

        /// <summary>
        /// The OS version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The device manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// The model name of the device.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// The date that the device was added.
        /// </summary>
        public DateTime DeviceAdded { get; set; }

        /// <summary>
        /// The date that the app was last run on this device.
        /// </summary>
        public DateTime LastUsed { get; set; }

        /// <summary>
        /// The push notification Id.
        /// </summary>
        public string DevicePushId { get; set; }

        /// <summary>
        /// The push notification protocol that the app uses to register with SNS.
        /// </summary>
        public PushProtocol PushProtocol { get; set; }

        /// <summary>
        /// The application version.
        /// </summary>
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Whether chat is enabled on this device; false unless set.
        /// </summary>
        public bool ChatEnabled { get; set; }

        #endregion
    }
}
