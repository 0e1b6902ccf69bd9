// Part of the stand-ins: the phone's data folder, where the PCLStorage and Plugin.Settings stand-ins keep their files.
using System;
using System.IO;

namespace Standins
{
    public static class DeviceStorage
    {
        static string dataPath;

        /// <summary>
        /// The phone stand-in sets it from --data; a new folder is a fresh install.
        /// </summary>
        public static string DataPath
        {
            get => dataPath ?? (dataPath = Path.Combine(Path.GetTempPath(), "solsano-phone"));
            set => dataPath = value;
        }
    }
}
