using System;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    /// <summary>
    /// Writes a GameFile into local storage, the event store and the print settings for its fixture
    /// id.
    /// </summary>
    public sealed class GameFileImporter : IGameFileImporter
    {
        private readonly IEventStore _eventStore;
        private readonly ILocalGameRepository _localGamesRepository;
        private readonly IPrintManager _printManager;

        public GameFileImporter(IEventStore eventStore, ILocalGameRepository localGamesRepository, IPrintManager printManager)
        {
            _eventStore = eventStore;
            _localGamesRepository = localGamesRepository;
            _printManager = printManager;
        }

        public void Import(GameFile gameFile)
        {
            DoImport(gameFile, remoteGameFileLastModificationTimeStampUtc: null);
        }

        /// <summary>
        /// Only finalised games can be taken for post-game editing, and any local copy of the
        /// fixture is wiped first so the import below does not reject it as a duplicate.
        /// </summary>
        public void ImportRemoteGame(GameFile gameFile, DateTime remoteGameFileLastModificationTimeStampUtc)
        {
            if (gameFile.Mode != DataContracts.MatchStateDto.Completed)
            {
                throw new InvalidOperationException($"Cannot import game {gameFile.FixtureId} for post editing. Game is not finalized.");
            }
            _localGamesRepository.Delete(gameFile.FixtureId);
            _eventStore.Delete(gameFile.FixtureId);

            // Passing a non-null timestamp here marks the stored game as a post-game edit.
            DoImport(gameFile, remoteGameFileLastModificationTimeStampUtc);
        }

        private void DoImport(GameFile gameFile, DateTime? remoteGameFileLastModificationTimeStampUtc)
        {
            var existingEvents = this._eventStore.Load(gameFile.FixtureId);
            // The import is refused if either a local game or events already exist; a null event
            // result also fails this check, because null never equals zero.
            if(_localGamesRepository.Get(gameFile.FixtureId) != null
                || existingEvents?.Length != 0)
            {
                throw new GameFileImportException(ImportErrorCode.GameAlreadyExists);
            }

            this._localGamesRepository.Store(
                new LocalGame
                {
                    FixtureId = gameFile.FixtureId,
                    StreamKey = gameFile.FixtureId,
                    GameKind = gameFile.GameKind ?? GameKind.Manual,
                    GameId = gameFile.GameId,
                    CompetitionName = gameFile.CompetitionName,
                    ScheduledDate = gameFile.ScheduledDateUtc.ChangeKindToUtc(),
                    LastUpdatedAtUtc = gameFile.LastUpdatedOn,
                    GameState = gameFile.Mode.ToLocalGameState(gameFile.MatchFinish),
                    TeamOneName = gameFile.Team1Name,
                    TeamOneCode = gameFile.Team1Code,
                    TeamTwoName = gameFile.Team2Name,
                    TeamTwoCode = gameFile.Team2Code,
                    RemoteGameLastUpdatedAtUtc = remoteGameFileLastModificationTimeStampUtc,
                    SetupData = gameFile.DwhData,
                    SetupDataVersion = gameFile.SetupDataVersion,
                    IsPostGameEdit = remoteGameFileLastModificationTimeStampUtc != null
                }
            );

            if (gameFile.Events != null && gameFile.Events.Length > 0)
            {
                // Events are stored sorted by SequenceNo, whatever their order in the file.
                this._eventStore.Store(gameFile.FixtureId, gameFile.Events.OrderBy(x => x.SequenceNo).ToArray());
            }

            if (gameFile.PrintSettings != null)
            {
                // Imported print settings do not update the online images.
                _printManager.ApplySettings(gameFile.FixtureId, gameFile.PrintSettings, updateOnlineImages: false);
            }
        }
    }
}
