/*
 * SignalR hub behind the existing-games screen: it lists games, creates training games, switches a
 * game to a TV-feed test copy, and imports and exports game files. Failures are turned into
 * HubHelper.Failure with a localized resource message. Unexpected errors are logged first and
 * passed on as the inner exception. Import and export translate their own typed error codes into
 * specific messages before the generic catch. Export writes into the exported-games directory, and
 * ShowInFolder opens Explorer only for paths that resolve inside that same directory.
 */
using QuadeTra.LiveStats.Hubs;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Licensing.Services;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public class ExistingGamesHub : Hub
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<ExistingGamesHub>();
        private readonly ILocalGameRepository _localGameRepository;
        private readonly ExistingGamesReadModelAggregator _existingGamesAggregator;
        private readonly IGameFileExporter _gameFileExporter;
        private readonly IGameFileImporter _gameFileImporter;
        private readonly IGameFileReader _gameFileReader;
        private readonly IGameFileWriter _gameFileWriter;
        private readonly GameManager _gameManager;
        private readonly IGameDataManager _gameDataManager;
        private readonly IExportedGamesDirectoryProvider _еxportedGamesDirectoryProvider;
        private readonly GameSetupReadModelAggregator _gameSetupUiAggregator;
        private readonly IDefaultLicenseProvider _defaultLicenseProvider;
        private readonly ILiveStatsEnvironment _liveStatsEnvironment;

        public ExistingGamesHub(ILocalGameRepository localGameRepository, ExistingGamesReadModelAggregator existingGamesAggregator, IGameFileExporter gameFileExporter, IGameFileImporter gameFileImporter, IGameFileReader gameFileReader, IGameFileWriter gameFileWriter, GameManager gameManager, IGameDataManager gameDataManager, IExportedGamesDirectoryProvider еxportedGamesDirectoryProvider, GameSetupReadModelAggregator gameSetupUiAggregator, IDefaultLicenseProvider defaultLicenseProvider, ILiveStatsEnvironment liveStatsEnvironment)
        {
            _localGameRepository = localGameRepository;
            _existingGamesAggregator = existingGamesAggregator;
            _gameFileExporter = gameFileExporter;
            _gameFileImporter = gameFileImporter;
            _gameFileReader = gameFileReader;
            _gameFileWriter = gameFileWriter;
            _gameManager = gameManager;
            _gameDataManager = gameDataManager;
            _еxportedGamesDirectoryProvider = еxportedGamesDirectoryProvider;
            _gameSetupUiAggregator = gameSetupUiAggregator;
            _defaultLicenseProvider = defaultLicenseProvider;
            _liveStatsEnvironment = liveStatsEnvironment;
        }

        public ExistingGameViewModel[] GetGames(RequestMetadata requestMetadata)
        {
            try
            {
                // Each aggregated game is wrapped in a view model. UpdateIsSupported then marks it
                // against the current environment configuration before the list is turned into an
                // array.
                return _existingGamesAggregator.GetGames()
                    .Select(g => new ExistingGameViewModel(g))
                    .UpdateIsSupported(_liveStatsEnvironment.Configuration)
                    .ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while retrieving list of games.");
                // The original exception travels as the inner exception behind the localized
                // message.
                throw HubHelper.Failure(Resources.Couldn_t_load_existing_games, e);
            }
        }

        public async Task<GetGameSetupResultViewModel> CreateTrainingGame(RequestMetadata requestMetadata)
        {
            // Creates the game for the environment's league, then loads its setup view model. The
            // next lines override three settings on it: local name format, English print language
            // and manual setup.
            var fixtureId = await _gameManager.CreateNewTrainingGame(_liveStatsEnvironment.GetLeague(), requestMetadata.CorrelationId, CancellationToken.None);
            var existingGame = _gameSetupUiAggregator.GetViewModel(fixtureId);
            existingGame.DisplayNamesFormat = DataContracts.NamesFormat.Local;
            existingGame.PrintSettings.Language = LiveStats.DataContracts.LanguageDto.English;
            existingGame.IsSetupAutomatically = false;
            
            return new GetGameSetupResultViewModel()
            {
                GameSetup = existingGame
            };
        }

        public async Task<TestGameViewModel> RunGameInTestMode(RequestMetadata requestMetadata, string originalFixtureId)
        {
            try
            {
                // Order of steps: a test copy is made from the original fixture, the original is
                // closed, and the copy is opened in TV-feed test mode. The result is built from
                // the repository's stored record for the test id.
                var testGameId = _gameDataManager.CreateTestGame(originalFixtureId);
                await _gameManager.CloseGameAsync(new GameLifecycleContext()
                {
                    FixtureId = originalFixtureId,
                    CorrelationId = requestMetadata.CorrelationId
                }, CancellationToken.None);
                await _gameManager.OpenGameInTvFeedTestModeAsync(testGameId, requestMetadata.CorrelationId, CancellationToken.None);
                return new TestGameViewModel(_localGameRepository.Get(testGameId), testGameId);
            }
            catch (Exception e)
            {
                _logger.Error(e, "[{0}] Failed to open game in test mode.", originalFixtureId);
                throw HubHelper.Failure(Resources.Couldn_t_open_game_in_test_mode, e);
            }
        }

        public GameTransferResultViewModel ImportGame(RequestMetadata requestMetadata, string base64EncodedByteArray)
        {
            try
            {
                // Bad base64 throws a FormatException here. That is not a GameFileImportException,
                // so it reaches the last catch and is reported as an unknown import error rather
                // than an invalid file.
                var bytes = Convert.FromBase64String(base64EncodedByteArray);
                var gameFile = _gameFileReader.ReadFromBytes(bytes);
                _gameFileImporter.Import(gameFile);
                // Runs only after Import has returned without throwing, so a failed import leaves
                // the aggregator's games as they were.
                _existingGamesAggregator.ResetGames();
                _logger.Notice("[{0}] Imported fixture.", gameFile.FixtureId);

                return new GameTransferResultViewModel()
                {
                    MatchState = gameFile.Mode,
                    FixtureId = gameFile.FixtureId
                };
            }
            catch (GameFileImportException e)
            {
                // Known import failures map to specific messages. This branch neither logs nor
                // attaches the original exception.
                switch (e.ErrorCode)
                {
                    case ImportErrorCode.FileIsInvalid:
                        throw HubHelper.Failure(Resources.GameFileImportInvalidGameFileError);
                    case ImportErrorCode.GameAlreadyExists:
                        throw HubHelper.Failure(Resources.GameFileImportGameAllreadyExistsError);
                    default:
                        throw HubHelper.Failure(Resources.GameFileImportUnknownError);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while importing game file.");
                throw HubHelper.Failure(Resources.GameFileImportUnknownError, e);
            }
        }

        public GameTransferResultViewModel ExportGameFile(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                var game = _gameFileExporter.Export(fixtureId);
                // The file goes into the exported-games directory under the name the exporter
                // gives for this game.
                var filePath = Path.Combine(_еxportedGamesDirectoryProvider.GetExportedGamesDirectory(), _gameFileExporter.GetFileName(game));
                // Any failure while serializing or writing is logged with the fixture id and
                // rethrown as ErrorWritingToFile. The outer catch then shows the writing-to-file
                // message instead of the unknown-error one.
                try
                {
                    var data = _gameFileWriter.WriteToBytes(game);
                    File.WriteAllBytes(filePath, data);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "[{0}] Error storing game for fixture.", fixtureId);
                    throw new GameFileExportException(ExportErrorCode.ErrorWritingToFile);
                }
                return new GameTransferResultViewModel()
                {
                    FilePath = filePath,
                    FixtureId = fixtureId
                };
            }
            catch (GameFileExportException e)
            {
                // GameFileExportException from Export or from the inner catch arrives here. Codes
                // other than the two listed fall back to the unknown-error message, without
                // logging.
                switch (e.ErrorCode)
                {
                    case ExportErrorCode.NoDataToExport:
                        throw HubHelper.Failure(Resources.GameFileExportNoDataToExportError);
                    case ExportErrorCode.ErrorWritingToFile:
                        throw HubHelper.Failure(Resources.GameFileExportWritingToFileError);
                    default:
                        throw HubHelper.Failure(Resources.GameFileExportUnknownError);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "[{0}] Error while exporting game to file", fixtureId);
                throw HubHelper.Failure(Resources.GameFileExportUnknownError, e);
            }
        }

        public void ShowInFolder(RequestMetadata requestMetadata, string filePath)
        {
            try
            {
                // Quotes are removed because the path is later wrapped in quotes for Explorer.
                // GetFullPath resolves relative parts, so a path like C:\Exports\..\x.gz becomes
                // C:\x.gz before the directory check.
                var fullFilePath = Path.GetFullPath(filePath.Replace("\"", string.Empty));
                if (!IsInExportedGamesDirectory(fullFilePath))
                    throw new UnauthorizedAccessException("File is not located in the exported games directory.");
                // Explorer's /select switch opens the containing folder with the file highlighted.
                System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + fullFilePath + "\"");
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error opening file in file explorer: {0}", filePath);
                throw HubHelper.Failure(Resources.Couldn_t_open_file_folder, e);
            }
        }

        private bool IsInExportedGamesDirectory(string fullFilePath)
        {
            // A null or empty directory is treated as "." and therefore resolves to the current
            // working directory.
            var directory = _еxportedGamesDirectoryProvider.GetExportedGamesDirectory();
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            // The separator is trimmed and then appended exactly once. Example: C:\Exports becomes
            // C:\Exports\, so C:\ExportsOld\a.gz no longer matches it. The comparison ignores
            // case.
            basePath = Path.TrimEndingDirectorySeparator(basePath) + Path.DirectorySeparatorChar;
            return fullFilePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
