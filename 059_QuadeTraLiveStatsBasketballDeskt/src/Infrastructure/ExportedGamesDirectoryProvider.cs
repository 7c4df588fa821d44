/*
 * Returns a fixed exported-games folder under the current user's Documents folder and creates it
 * on every call if it is missing; this one method serves both exported-games directory interfaces.
 */
using System;
using System.IO;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    internal class ExportedGamesDirectoryProvider : IExportedGamesDirectoryProvider, Hubs.ExistingGames.IExportedGamesDirectoryProvider
    {
        public string GetExportedGamesDirectory()
        {
            var exportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "QuadeTra", "ExportedGames");
            Directory.CreateDirectory(exportPath);
            return exportPath;
        }
    }
}
