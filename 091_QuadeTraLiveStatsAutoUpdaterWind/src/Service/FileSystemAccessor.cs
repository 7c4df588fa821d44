/*
 * Deletes a file or directory and does nothing when the path does not exist. Directories are
 * removed together with everything inside them.
 */
using System.IO;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    public class FileSystemAccessor : IFileSystemAccessor
    {
        public void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
