/*
 * Rebuilds a local volleyball game from a remote fixture during import. CreateLocalGame maps the
 * fixture and its metadata onto a new LocalGame. ImportPrematchData and StoreFixtureData later
 * reload that game by fixture id from the repository. They add pre-match setup data or the
 * application version and store the game again. Both return quietly when the repository has no
 * game for the id, so they only take effect once that game exists there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using QuadeTra.eScoresheet.Volleyball.Prematch;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;
using LocalGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;
using GameState = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameState;
using FixtureData = QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models.FixtureData;
using FixtureMetadata = QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models.FixtureMetadata;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services
{
    public class ImportRemoteFixtureService : RemoteFixtureService
    {
        private readonly IPrematchService _preMatchService;

        public ImportRemoteFixtureService(
            ILogger<ImportRemoteFixtureService> logger,
            IMachineIdProvider machineIdProvider,
            IResilientRemoteDataStoreClient remoteDataStoreClient, 
            IPrematchService preMatchService,
            ILocalGameRepository localGameRepository, 
            IEventStore eventStore, 
            IEventDataMapper eventDataMapper)
            : base(logger, machineIdProvider, remoteDataStoreClient, localGameRepository, eventStore, eventDataMapper)
        {
            _preMatchService = preMatchService;
        }

        protected override Task<LocalGame> CreateLocalGame(IReadOnlyCollection<Event> remoteEvents, FixtureDto remoteFixture, string streamKey, ImportFixtureSettings settings)
        {
            var metadata = GetMetadata<FixtureMetadata>(remoteFixture);

            var localGame = new LocalGame
            {
                FixtureId = remoteFixture.FixtureId,
                StreamKey = streamKey,
                LastUpdatedAtUtc = remoteEvents.Last().UtcEventTime,
                RemoteGameLastUpdatedAtUtc = remoteFixture.LastUpdatedTimeUtc,
                IsPostGameEdit = settings.IsPostGameEdit,
                IsGameTakeover = settings.IsGameTakeover,
                IsReStreaming = settings.IsReStreaming,
                GameKind = GameKind.Remote
            };

            // A finalized remote fixture overrides the metadata state. Otherwise the metadata
            // state is translated, and missing metadata or a missing state falls back to
            // InProgress. For example, IsGameFinalized false with null metadata gives
            // Translate(null), which is "InProgress". The name is parsed into the LiveStats enum,
            // so every translated name must exist there or Enum.Parse throws.
            localGame.GameState = Enum.Parse<QuadeTra.LiveStats.Models.GameState>(remoteFixture.IsGameFinalized ? Translate(GameState.Finalized) : Translate(metadata?.GameState));
            localGame.CompetitionName = metadata?.CompetitionName;
            localGame.ScheduledDate = metadata?.ScheduledOn;
            localGame.TeamOneName = metadata?.TeamOneName;
            localGame.TeamTwoName = metadata?.TeamTwoName;
            // Marks the setup data as version v2; ImportPrematchData sets the same value before it
            // stores setup data.
            localGame.SetupDataVersion = "v2";

            // The court has no LocalGame property of its own, so it is kept in the sport-specific
            // data.
            localGame.SetSportData(new GameData { Court = metadata?.Court });

            // Nothing here is awaited, so the game is returned as an already completed task.
            return Task.FromResult(localGame);
        }

        /// <summary>
        /// Fetches pre-match data for the game's stream key and stores it as the game's setup data.
        /// Failures never propagate to the caller.
        /// </summary>
        protected override async Task ImportPrematchData(string fixtureId, string correlationId, CancellationToken cancellationToken)
        {
            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                return;
            }

            try
            {
                // The pre-match request is limited to 10 seconds. The linked token cancels on
                // whichever comes first: the caller's token or this timeout.
                using var cancellationSource = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                using var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cancellationSource.Token);
                var data = await _preMatchService.GetDataAsync(localGame.StreamKey, correlationId, linkedTokenSource.Token).ConfigureAwait(false);
                localGame.SetupDataVersion = "v2";
                // When the service returns null, null setup data is stored.
                localGame.SetSetupData(data?.Setup);
                LocalGameRepository.Store(localGame);
            }
            catch (Exception e)
            {
                // Any failure, including cancellation from the timeout, is logged as a warning and
                // swallowed, so the import goes on without pre-match data.
                Logger.LogWarning(e, "[{0}] Could not get pre-match data.", fixtureId);
            }
            
        }

        /// <summary>
        /// Copies only the application version from the remote fixture data into the stored local
        /// game. A null response or an unknown fixture id leaves storage untouched.
        /// </summary>
        protected override void StoreFixtureData(string fixtureId, GetFixtureDataResponse fixtureData)
        {
            if (fixtureData == null)
            {
                return;
            }

            var fixtureDataModel = GetFixtureData<FixtureData>(fixtureData);

            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                return;
            }
            
            // A null model sets the application version to null.
            localGame.ApplicationVersion = fixtureDataModel?.ApplicationVersion;

            LocalGameRepository.Store(localGame); 
        }

        /// <summary>
        /// Turns the volleyball GameState into the member name that is parsed into the LiveStats
        /// enum. For example, Finished becomes "Finished". Null and any value not listed become
        /// "InProgress".
        /// </summary>
        private static string Translate(GameState? gameState)
        {
            return gameState switch
            {
                GameState.NotStarted => nameof(GameState.NotStarted),
                GameState.SetupCompleted => nameof(GameState.SetupCompleted),
                GameState.InProgress => nameof(GameState.InProgress),
                GameState.Finished => nameof(GameState.Finished),
                GameState.Finalized => nameof(GameState.Finalized),
                _ => nameof(GameState.InProgress)
            };
        }
    }
}
