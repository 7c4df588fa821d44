/*
 * Turns fixtures from the remote data store into local state. Stored fixture data feeds print
 * settings and the local game's application version and statistician data. The two report image
 * files go into printer settings. Remote events and fixture metadata become a new local game with
 * team, competition and state details. Prematch setup is fetched under a timeout and attached to
 * the stored game. These are protected overrides, so the base class decides when each runs;
 * outgoing fixture data is built the same way as in the sending service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.DataTransfer.Extensions;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Extensions;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;
using LocalGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;
using NamesFormat = QuadeTra.LiveStats.LocalStorage.NamesFormat;
using ImageInfo = QuadeTra.LiveStats.Basketball.DataContracts.Printing.ImageInfo;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public sealed class RemoteDataStoreService : RemoteDataStoreFixtureService
    {
        private readonly IPrematchService _prematchService;
        private readonly IPrinterSettings _printerSettings;
        private readonly IFixtureDataProvider _fixtureDataProvider;
        private readonly IEventBackwardsResolver _eventBackwardsResolver;

        public RemoteDataStoreService(ILogger<RemoteDataStoreService> logger,
            IEventStore eventStore,
            IResilientRemoteDataStoreClient remoteDataStoreClient,
            IEventDataMapper eventDataMapper,
            ILocalGameRepository localGameRepository,
            IPrematchService prematchService,
            IMachineIdProvider machineIdProvider,
            IPrinterSettings printerSettings,
            IFixtureDataProvider fixtureDataProvider,
            IEventBackwardsResolver eventBackwardsResolver)
            : base(logger, machineIdProvider, remoteDataStoreClient, localGameRepository, eventStore, eventDataMapper)
        {
            _prematchService = prematchService;
            _printerSettings = printerSettings;
            _fixtureDataProvider = fixtureDataProvider;
            _eventBackwardsResolver = eventBackwardsResolver;
        }

        /// <summary>
        /// Metadata text comes from the fixture data provider, not from the local game repository.
        /// </summary>
        protected override string GetMetadata(string fixtureId)
        {
            return _fixtureDataProvider.GetMetadata(fixtureId);
        }

        /// <summary>
        /// Combines the stored local game with the current print settings; the provider returns
        /// null when neither has anything to send.
        /// </summary>
        protected override string GetFixtureData(string fixtureId)
        {
            var localGame = LocalGameRepository.Get(fixtureId);
            var printSettings = _printerSettings.GetPrintSettingsData(fixtureId);

            return RemoteDataStoreProvider.GetFixtureData(localGame, printSettings);
        }

        /// <summary>
        /// A null response leaves print settings and the local game untouched.
        /// </summary>
        protected override void StoreFixtureData(string fixtureId, GetFixtureDataResponse fixtureData)
        {
            if (fixtureData == null)
            {
                return;
            }

            // Print settings are imported before the local game is looked up, so they are applied
            // even for a fixture with no local game.
            var data = GetFixtureData<FixtureData>(fixtureData);
            if (data?.PrintSettings != null)
            {
                _printerSettings.ImportPrintSettings(fixtureId, data.PrintSettings);
            }

            // Without a local game, there is nowhere to store the application version and
            // statistician data.
            var game = LocalGameRepository.Get(fixtureId);
            if (game == null)
            {
                return;
            }

            // Both values are overwritten, so a payload that yields no data clears them to null.
            game.ApplicationVersion = data?.ApplicationVersion;
            game.StatisticianData = data?.StatisticianData?.ToLocalStorageStatisticianData();

            LocalGameRepository.Store(game);
        }

        /// <summary>
        /// Both downloads start before either is awaited, so they can run at the same time.
        /// </summary>
        protected override void StoreFixtureFiles(string fixtureId, List<FileDto> files)
        {
            var reportHeaderTask = GetFile(files, "ReportHeader");
            var reportFooterTask = GetFile(files, "ReportFooter");

            // Blocks until both tasks finish; if either faults, WaitAll throws an
            // AggregateException and neither image is imported.
            Task.WaitAll(reportHeaderTask, reportFooterTask);

            // A file with no content becomes a null image, and that null is still passed to the
            // import below.
            var reportHeader = reportHeaderTask.Result != null ? new ImageInfo { Base64 = reportHeaderTask.Result } : null;
            var reportFooter = reportFooterTask.Result != null ? new ImageInfo { Base64 = reportFooterTask.Result } : null;

            _printerSettings.ImportHeaderImage(fixtureId, reportHeader);
            _printerSettings.ImportFooterImage(fixtureId, reportFooter);
        }

        protected override Task<LocalGame> CreateLocalGame(
            IReadOnlyCollection<Event> remoteEvents,
            FixtureDto remoteFixture,
            string streamKey,
            ImportFixtureSettings settings)
        {
            // An old-format details event, resolved through the backwards resolver, takes priority
            // over any V2 event. When neither kind is present, Last throws
            // InvalidOperationException and no game is built.
            var teamDetails = remoteEvents.OfType<GeneralGameDetailsUpdatedEventDto>().LastOrDefault();

            var gameDetails = teamDetails != null
                ? _eventBackwardsResolver.ResolveGameDetails(teamDetails).GameDetails
                : remoteEvents.OfType<GeneralGameDetailsUpdatedEventDtoV2>().Last().GameDetails;

            // Resolved old-format team events come first and V2 events are appended after them, so
            // below, Last prefers a V2 event for a team over any resolved old one, whatever their
            // time order.
            var teams = remoteEvents
                .OfType<TeamGeneralInfoUpdatedEventDto>()
                .Select(x => _eventBackwardsResolver.ResolveTeamDetails(x))
                .Concat(remoteEvents.OfType<TeamGeneralInfoUpdatedEventDtoV2>())
                .ToList();

            // Last throws when no team event exists for Team1 or Team2.
            var homeTeam = teams.Last(x => x.TeamId == TeamIdDto.Team1);
            var awayTeam = teams.Last(x => x.TeamId == TeamIdDto.Team2);

            // The collection order is taken as time order: the last event's time becomes the local
            // game's last update time.
            var lastRemoteEvent = remoteEvents.Last();

            // May yield null; GetGameState and the names format fallback below both handle that.
            var metadata = GetMetadata<Metadata>(remoteFixture);

            // GameId prefers StatsEngineId, then QuadeTraId, and otherwise uses the id type's
            // default value, all converted to text; for example, StatsEngineId null and QuadeTraId
            // 42 give "42". A missing scheduled date becomes DateTime.MinValue, and null metadata
            // gives NamesFormat.Local.
            var localGame = new LocalGame
            {
                FixtureId = remoteFixture.FixtureId,
                StreamKey = streamKey,
                GameId = (gameDetails.Id.StatsEngineId ?? gameDetails.Id.QuadeTraId ?? default).ToString(),
                CompetitionName = gameDetails.CompetitionName,
                LastUpdatedAtUtc = lastRemoteEvent.UtcEventTime,
                GameState = GetGameState(metadata, remoteFixture.IsGameFinalized),
                RemoteGameLastUpdatedAtUtc = remoteFixture.LastUpdatedTimeUtc,
                ScheduledDate = gameDetails.ScheduledOn ?? DateTime.MinValue,
                TeamOneCode = homeTeam.TeamInfo.ShortCode,
                TeamOneName = homeTeam.TeamInfo.Name,
                TeamTwoName = awayTeam.TeamInfo.Name,
                TeamTwoCode = awayTeam.TeamInfo.ShortCode,
                UiNamesFormat = metadata?.NamesFormat.ToLocalGameNamesFormat() ?? NamesFormat.Local,
                GameKind = GameKind.Remote,
                IsPostGameEdit = settings.IsPostGameEdit,
                IsGameTakeover = settings.IsGameTakeover,
                IsReStreaming = settings.IsReStreaming
            };

            // Nothing here is awaited, so the finished game is wrapped in a completed task.
            return Task.FromResult(localGame);
        }

        protected override async Task ImportPrematchData(string fixtureId, string correlationId, CancellationToken cancellationToken)
        {
            // Prematch data needs the stored game's stream key, so a fixture with no local game is
            // skipped.
            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                return;
            }

            try
            {
                // The linked source cancels when either the caller's token or the prematch timeout
                // fires first.
                using var cancellationSource = new CancellationTokenSource(Constants.Prematch.Timeout);
                using var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cancellationSource.Token);

                var prematchData = await _prematchService.GetDataAsync(localGame.StreamKey, correlationId, linkedTokenSource.Token).ConfigureAwait(false);

                // Stores the setup under the "v2" tag with the write settings, then persists the
                // game.
                localGame.SetSetupData<GameSetup>(prematchData.Setup, "v2", GameSetupSerializerSettings.Write);
                LocalGameRepository.Store(localGame);
            }
            catch (Exception e)
            {
                // Every failure, including a timeout or cancellation, is logged and swallowed, so
                // the stored local game keeps no new setup data.
                Logger.LogWarning(e, "[{fixtureId}] Could not get prematch data.", fixtureId);
            }
        }

        /// <summary>
        /// A finalized fixture ends as EndedEarly when the finish was early, otherwise
        /// as Completed. Unfinalized fixtures map from metadata, or NotStarted when there is none.
        /// </summary>
        private static GameState GetGameState(Metadata metadata, bool isGameFinalized)
        {
            // The null check keeps a finalized fixture without metadata from being dereferenced;
            // it falls through to Completed.
            if (isGameFinalized && metadata != null)
            {
                if (metadata.MatchFinish == FinishStateDto.Early)
                {
                    return GameState.EndedEarly;
                }
            }

            if (isGameFinalized)
            {
                return GameState.Completed;
            }

            // For an unfinalized fixture, the finish state is passed into the match state
            // conversion, so it can still affect the result; null metadata short-circuits to
            // NotStarted.
            return metadata?.MatchState.ToLocalGameState(metadata.MatchFinish) ?? GameState.NotStarted;
        }
    }
}
