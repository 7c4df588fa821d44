/*
 * Loads a GameFile into local storage as a LocalGame record, the fixture's events and its print
 * settings. ImportFromFile opens the file through the injected stream provider and decodes it;
 * Import and ImportRemoteGame take an already decoded GameFile. All three end in DoImport, which
 * refuses fixtures already present and otherwise writes the game, then the events, then the
 * settings. A lock key marks the stored game as remote.
 */
using System;
using System.IO;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.Logging;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public partial class GameFileImporter : IGameFileImporter
    {
        private readonly IEventStore eventStore;
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;
        private readonly ILocalGamesRepository localGamesRepository;
        private readonly IPrintManager printManager;
        private readonly Func<string, Stream> fileStreamProvider;
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameFileImporter>();

        public GameFileImporter(
            IEventStore eventStore,
            ITwoWayTranslator<Event, EventDto> eventTranslator,
            ILocalGamesRepository localGamesRepository, IPrintManager printManager, Func<string, Stream> fileStreamProvider)
        {
            this.eventStore = eventStore;
            this.eventTranslator = eventTranslator;
            this.localGamesRepository = localGamesRepository;
            this.printManager = printManager;
            this.fileStreamProvider = fileStreamProvider;
        }

        /// <summary>
        /// fixtureId stays null if any step throws, because it is set only after Import completes.
        /// </summary>
        public void ImportFromFile(string fileName, out string fixtureId)
        {
            fixtureId = null;

            GameFile gameFile;
            try
            {
                using (var fileStream = fileStreamProvider(fileName))
                {
                    gameFile = GameFile.FromStream(fileStream);
                }
                    
            }
            catch (Exception ex)
            {
                // Any failure opening or decoding the file, including a disallowed type name or a
                // missing required field, is logged and reported as FileIsInvalid. Errors from
                // Import below are not wrapped, so GameAlreadyExists passes through unchanged.
                Logger.Error(ex, "Error loading game file {0}", fileName);
                throw new GameFileImportException(ImportErrorCode.FileIsInvalid);
            }

            Import(gameFile);

            fixtureId = gameFile.FixtureId;
        }

        public void Import(GameFile gameFile)
        {
            DoImport(gameFile, null);
        }

        public void ImportRemoteGame(GameFile gameFile, Guid lockKey)
        {
            // Only games in Completed mode may be imported with a lock key, and this check runs
            // before local storage is consulted.
            if (gameFile.Mode != MatchStateDto.Completed)
            {
                throw new InvalidOperationException($"Cannot import game {gameFile.FixtureId} for post editing. Game is not finalized.");
            }  
            
            DoImport(gameFile, lockKey);
        }

        private void DoImport(GameFile gameFile, Guid? lockKey)
        {
            var existingEvents = eventStore.Load(gameFile.FixtureId);
            // A fixture counts as existing if a local game record exists or at least one event is
            // stored. A null event load counts as none.
            if (localGamesRepository.GetGame(gameFile.FixtureId) != null || existingEvents?.Length > 0)
            {
                throw new GameFileImportException(ImportErrorCode.GameAlreadyExists);
            }

            // IsRemoteGame is true exactly when a lock key was supplied, which ImportRemoteGame
            // always does and Import never does.
            localGamesRepository.StoreGame(new LocalGame
            {
                FixtureId = gameFile.FixtureId,
                GameId = gameFile.GameId,
                CompetitionName = gameFile.CompetitionName,
                ScheduledDate = gameFile.ScheduledDateUtc,
                Team1Name = gameFile.Team1Name,
                Team1Code = gameFile.Team1Code,
                Team2Name = gameFile.Team2Name,
                Team2Code = gameFile.Team2Code,
                LastUpdatedOn = gameFile.LastUpdatedOn,
                Mode = gameFile.Mode,
                SetupData = gameFile.DwhData,
                IsRemoteGame = lockKey != null,
                RemoteGameLockKey = lockKey
            });

            if (gameFile.Events != null && gameFile.Events.Length > 0)
            {
                // Events are sorted by SequenceNo before translation, so a file with out-of-order
                // events is stored in sequence order. A null or empty list stores nothing.
                var events = gameFile.Events.OrderBy(e => e.SequenceNo).Select(eventTranslator.ToSource).ToArray();
                eventStore.Store(gameFile.FixtureId, events);
            }

            if (gameFile.PrintSettings != null)
            {
                printManager.ApplySettings(gameFile.FixtureId, gameFile.PrintSettings);
            }
        }
    }
}
