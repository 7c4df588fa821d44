namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public interface IExportedGamesDirectoryProvider
    {
        /// <summary>
        /// Get the path to the folder where services export gameFiles
        /// </summary>
        string GetExportedGamesDirectory();
    }
}
