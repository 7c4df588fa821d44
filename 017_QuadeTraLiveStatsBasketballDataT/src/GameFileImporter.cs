/*
 * Brings a GameFile into local storage through two entry points that both funnel into DoImport.
 * Import passes null for the lock key and for the remote timestamp. ImportRemoteGame first
 * requires the file to be in the finalized match state, then passes both values on. The
 * constructor keeps the event store, translator, local games repository and print manager in
 * fields for the import work to use.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public partial class GameFileImporter : IGameFileImporter
    {
        private readonly IEventStore eventStore;
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;
        private readonly ILocalGamesRepository localGamesRepository;
        private readonly IPrintManager printManager;

        public GameFileImporter(IEventStore eventStore, ITwoWayTranslator<Event, EventDto> eventTranslator, ILocalGamesRepository localGamesRepository, IPrintManager printManager)
        {
            this.eventStore = eventStore;
            this.eventTranslator = eventTranslator;
            this.localGamesRepository = localGamesRepository;
            this.printManager = printManager;         
        }

        public void Import(GameFile gameFile)
        {
            // Passing null for both the lock key and the timestamp is what separates a plain
            // import from ImportRemoteGame.
            DoImport(gameFile, null, null);
        }

        public void ImportRemoteGame(GameFile gameFile, Guid lockKey, DateTime remoteGameFileLastModificationTimeStampUtc)
        {
            // Any mode other than Finalized throws before DoImport is reached.
            if (gameFile.Mode != MatchStateDto.Finalized)
                throw new InvalidOperationException(
                    $"Cannot import game {gameFile.FixtureId} for post editing. Game is not finalized.");

            DoImport(gameFile, lockKey, remoteGameFileLastModificationTimeStampUtc);
        }
    }
}
