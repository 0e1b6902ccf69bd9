// Stand-in for PCLStorage's IFolder and its implementation over a real directory.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFolder
    {
        Task<IList<IFile>> GetFilesAsync();
        Task<IFile> GetFileAsync(string name);
        Task<ExistenceCheckResult> CheckExistsAsync(string name);
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public class FileSystemFolder : IFolder
    {
        readonly string path;

        public FileSystemFolder(string path)
        {
            this.path = path;
        }

        public Task<IList<IFile>> GetFilesAsync()
        {
            IList<IFile> files = Directory.GetFiles(path).Select(f => (IFile)new FileSystemFile(f)).ToList();
            return Task.FromResult(files);
        }

        // The file is opened only when used, so a missing one fails at OpenAsync.
        public Task<IFile> GetFileAsync(string name)
        {
            return Task.FromResult<IFile>(new FileSystemFile(Path.Combine(path, name)));
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            var full = Path.Combine(path, name);
            if (File.Exists(full))
                return Task.FromResult(ExistenceCheckResult.FileExists);
            if (Directory.Exists(full))
                return Task.FromResult(ExistenceCheckResult.FolderExists);
            return Task.FromResult(ExistenceCheckResult.NotFound);
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var full = Path.Combine(path, desiredName);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            // Any option other than ReplaceExisting opens an existing file unchanged. PCLStorage
            // instead throws for FailIfExists and picks a new name for GenerateUniqueName.
            var mode = option == CreationCollisionOption.ReplaceExisting ? FileMode.Create : FileMode.OpenOrCreate;
            new FileStream(full, mode, System.IO.FileAccess.Write).Dispose();
            return Task.FromResult<IFile>(new FileSystemFile(full));
        }
    }
}
