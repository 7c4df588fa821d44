/*
 * Exports a fixture's game as a GameFile, serializes it with the game file writer and saves the
 * bytes as a timestamped backup in the exported-games directory. Export runs before the try block,
 * so export failures reach the caller, while serialization and disk write failures are only
 * logged.
 */
using System;
using System.IO;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public class GameFileBackupService : IGameFileBackupService
    {
        private readonly IGameFileExporter _gameFileExporter;
        private readonly IExportedGamesDirectoryProvider _gamesDirectoryProvider;
        private readonly IGameFileWriter _gameFileWriter;

        private readonly QuadeTra.Logging.ILogger _logger = LoggerManager.GetLogger<GameFileBackupService>();

        public GameFileBackupService(IGameFileExporter gameFileExporter, IExportedGamesDirectoryProvider gamesDirectoryProvider, IGameFileWriter gameFileWriter)
        {
            _gameFileExporter = gameFileExporter;
            _gamesDirectoryProvider = gamesDirectoryProvider;
            _gameFileWriter = gameFileWriter;
        }

        public void Backup(string fixtureId)
		{
            var gameFile = _gameFileExporter.Export(fixtureId);

            // The name is the fixture id plus a synchronized UTC stamp to the second, with no
            // extension, so fixture F1 gives F1-Backup-yyyyMMdd-HHmmss; two backups in the same
            // second share a path and the later one overwrites the earlier.
            var destinationFilePath = Path.Combine(_gamesDirectoryProvider.GetExportedGamesDirectory(), $"{fixtureId}-Backup-{SynchronizedDateTime.GetUtcNow():yyyyMMdd-HHmmss}");

			try
			{
                var gameFileBytesToBackup = _gameFileWriter.WriteToBytes(gameFile);
                File.WriteAllBytes(destinationFilePath, gameFileBytesToBackup);
            }
			catch (Exception ex)
			{
                _logger.Error(ex, "Error while creating backup game file [{0}] ", fixtureId);
            }
        }
    }
}
