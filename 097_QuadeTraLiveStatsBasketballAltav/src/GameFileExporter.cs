/*
 * Gathers a fixture's locally stored game record, its stored events and its print settings into a
 * GameFile, translating each event to its DTO form. ExportToFile then hands that GameFile to the
 * injected writer and returns the writer's string. A missing game and a writer failure both
 * surface as GameFileExportException, with distinct codes.
 */
using System;
using System.Linq;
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
    public partial class GameFileExporter : IGameFileExporter
    {
        private readonly IEventStore eventStore;
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;
        private readonly ILocalGamesRepository localGamesRepository;
        private readonly IGameFileWriter gameFileWriter;
        private readonly IPrintManager printManager;
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameFileExporter>();
        
        public GameFileExporter(
            IEventStore eventStore,
            ITwoWayTranslator<Event, EventDto> eventTranslator,
            ILocalGamesRepository localGamesRepository,
            IPrintManager printManager,
            IGameFileWriter gameFileWriter)
        {
            this.eventStore = eventStore;
            this.eventTranslator = eventTranslator;
            this.localGamesRepository = localGamesRepository;
            this.printManager = printManager;
            this.gameFileWriter = gameFileWriter;
        }

        /// <summary>
        /// Throws NoDataToExport when the repository has no game for the id. A game with no stored
        /// events still exports, with an empty Events array, because a null load becomes an empty
        /// one. Events keep the order the store returns.
        /// </summary>
        public GameFile Export(string fixtureId)
        {
            var localGame = localGamesRepository.GetGame(fixtureId);
            if (localGame == null)
            {
                throw new GameFileExportException(ExportErrorCode.NoDataToExport);
            }

            var events = eventStore.Load(fixtureId) ?? new Event[0];

            return new GameFile
            {
                FixtureId = fixtureId,
                GameId = localGame.GameId,
                CompetitionName = localGame.CompetitionName,
                ScheduledDateUtc = localGame.ScheduledDate,
                Team1Name = localGame.Team1Name,
                Team1Code = localGame.Team1Code,
                Team2Name = localGame.Team2Name,
                Team2Code = localGame.Team2Code,
                LastUpdatedOn = localGame.LastUpdatedOn,
                Mode = localGame.Mode,
                DwhData = localGame.SetupData,
                PrintSettings = printManager.GetPrintSettings(fixtureId),
                Events = events.Select(eventTranslator.ToTarget).ToArray()
            };
        }

        public string ExportToFile(string fixtureId)
        {
            // Export runs outside the try, so NoDataToExport reaches the caller as is rather than
            // being turned into ErrorWritingToFile.
            var game = Export(fixtureId);

            try
            {
                return gameFileWriter.WriteToFile(game);
            }
            catch (Exception ex)
            {
                // Any writer exception is logged with the fixture id and replaced by
                // ErrorWritingToFile. The caller sees only the code, with no inner exception
                // attached.
                Logger.Error(ex, "Error storing game for fixture id {0}", fixtureId);
                throw new GameFileExportException(ExportErrorCode.ErrorWritingToFile);
            }
        }
    }
}
