// Stand-in for PCLStorage's IFile, its implementation over a real file, and the text extensions.
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFile
    {
        string Name { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess);
        Task DeleteAsync();
    }

    public class FileSystemFile : IFile
    {
        readonly string path;

        public FileSystemFile(string path)
        {
            this.path = path;
        }

        public string Name => Path.GetFileName(path);

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            var access = fileAccess == FileAccess.Read ? System.IO.FileAccess.Read : System.IO.FileAccess.ReadWrite;
            return Task.FromResult<Stream>(new FileStream(path, FileMode.Open, access, FileShare.ReadWrite));
        }

        public Task DeleteAsync()
        {
            // Deleting a file that is already gone passes without error here, while PCLStorage's
            // file throws a not-found exception.
            File.Delete(path);
            return Task.CompletedTask;
        }
    }

    public static class FileExtensions
    {
        public static async Task<string> ReadAllTextAsync(this IFile file)
        {
            using (var reader = new StreamReader(await file.OpenAsync(FileAccess.Read)))
            {
                return await reader.ReadToEndAsync();
            }
        }

        public static async Task WriteAllTextAsync(this IFile file, string contents)
        {
            using (var stream = await file.OpenAsync(FileAccess.ReadAndWrite))
            {
                stream.SetLength(0);
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    await writer.WriteAsync(contents);
                }
            }
        }
    }
}
