/*
 * Returns an ExportedGames folder under QuadeTra in the user's personal documents folder, creating
 * it first, so callers always get a directory that exists.
 */
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using System;
using System.IO;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class ExportedGamesDirectoryProvider : IExportedGamesDirectoryProvider
    {
        public string GetExportedGamesDirectory()
        {
            var myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var exportDirectory = Path.Combine(myDocuments, "QuadeTra", "ExportedGames");
            // CreateDirectory is called on every request and does nothing when the folder is
            // already there.
            Directory.CreateDirectory(exportDirectory);

            return exportDirectory;
        }
    }
}
