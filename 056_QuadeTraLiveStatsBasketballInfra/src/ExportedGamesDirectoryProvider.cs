using System;
using System.IO;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    /// <summary>
    /// The folder the servers export game files to and back them up in: QuadeTra/ExportedGames under the
    /// user's documents, created when asked for.
    /// </summary>
    public class ExportedGamesDirectoryProvider : Hubs.ExistingGames.IExportedGamesDirectoryProvider, DataTransfer.GameFileHandling.IExportedGamesDirectoryProvider
    {
        public string GetExportedGamesDirectory()
        {
            var exportDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "QuadeTra", "ExportedGames");
            Directory.CreateDirectory(exportDirectory);
            return exportDirectory;
        }
    }
}
