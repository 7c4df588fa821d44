/*
 * Holds what the exporter works from: the event store, the event translator, the local games
 * repository, the print manager and the application metadata. The constructor only stores these in
 * readonly fields.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileExporter : IGameFileExporter
    {
        private readonly IEventStore eventStore;
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;
        private readonly ILocalGamesRepository localGamesRepository;
        private readonly IPrintManager printManager;
        private readonly IApplicationMetadata applicationMetadata;

        /// <summary>
        /// Each dependency is stored as given, and none is checked for null here.
        /// </summary>
        public GameFileExporter(IEventStore eventStore, ITwoWayTranslator<Event, EventDto> eventTranslator, ILocalGamesRepository localGamesRepository, IPrintManager printManager, IApplicationMetadata applicationMetadata)
        {
            this.eventStore = eventStore;
            this.eventTranslator = eventTranslator;
            this.localGamesRepository = localGamesRepository;
            this.printManager = printManager;
            this.applicationMetadata = applicationMetadata;
        }
    }
}
