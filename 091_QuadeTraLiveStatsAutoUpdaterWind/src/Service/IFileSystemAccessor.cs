namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service
{
    /// <summary>
    /// Deletes the downloaded package and, when asked, the user's data folder.
    /// </summary>
    public interface IFileSystemAccessor
    {
        void DeleteFile(string path);

        void DeleteDirectory(string path);
    }
}
