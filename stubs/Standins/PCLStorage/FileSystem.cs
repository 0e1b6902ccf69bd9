// Stand-in for PCLStorage's FileSystem: LocalStorage is the phone's data folder (Standins.DeviceStorage.DataPath).
using System.IO;

namespace PCLStorage
{
    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();

        public IFolder LocalStorage
        {
            get
            {
                Directory.CreateDirectory(Standins.DeviceStorage.DataPath);
                return new FileSystemFolder(Standins.DeviceStorage.DataPath);
            }
        }
    }

    public enum CreationCollisionOption
    {
        ReplaceExisting,
        OpenIfExists
    }

    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists
    }

    public enum FileAccess
    {
        Read,
        ReadAndWrite
    }
}
