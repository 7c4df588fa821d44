using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.Logging;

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

        public string ExportToFile(string fixtureId)
        {
            var game = Export(fixtureId);

            try
            {
                return gameFileWriter.WriteToFile(game);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error storing game for fixture id {0}", fixtureId);
                throw new GameFileExportException(ExportErrorCode.ErrorWritingToFile);
            }
        }
    }
}
