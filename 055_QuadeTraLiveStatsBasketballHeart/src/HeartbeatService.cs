/*
 * Feeds basketball match events into the heartbeat base class and answers its lock check from the
 * remote data store. The constructor registers three handlers, each with a predicate that accepts
 * only events whose fixture id satisfies IsDwhFixtureKey. Each handler looks up the fixture's
 * aggregated value and passes it to the base start, complete or details-update logic.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Beats.Client;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.HeartBeat;

namespace QuadeTra.LiveStats.Basketball.Heartbeat
{
    public class HeartbeatService : HeartbeatServiceBase
    {
        private readonly IRemoteDataStoreService _remoteDataStoreService;

        public HeartbeatService(IEventStreamSubscriber eventStreamSubscriber, IHeartbeatSource heartbeatSource, TimeSpan connectionBeforeGameStartTime, IRemoteDataStoreService remoteDataStoreService) : base(eventStreamSubscriber, heartbeatSource, connectionBeforeGameStartTime)
        {
            _remoteDataStoreService = remoteDataStoreService;
            Dispatcher.Register<MatchStartedEventDto>(this, OnMatchStarted, IsStatsEngineGame);
            Dispatcher.Register<MatchCompletedEventDto>(this, OnMatchCompleted, IsStatsEngineGame);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGeneralGameDetailsUpdated, IsStatsEngineGame);
        }

        private void OnMatchCompleted(MatchCompletedEventDto obj)
        {
            var value = GetOrCreateAggregatedValue(obj.FixtureId);
            OnMatchCompleted(value);
        }

        private void OnMatchStarted(MatchStartedEventDto obj)
        {
            var value = GetOrCreateAggregatedValue(obj.FixtureId);
            OnMatchStarted(value);
        }

        private void OnGeneralGameDetailsUpdated(GeneralGameDetailsUpdatedEventDto obj)
        {
            var value = GetOrCreateAggregatedValue(obj.FixtureId);

            // If parsing fails, gameId is left at 0. For example, "1234" gives 1234, while "abc"
            // gives 0 and then null. A MatchId of "0" is also treated as no game id.
            int.TryParse(obj.GameDetails.MatchId, out var gameId);
            OnGameDetailsUpdated(value, obj.GameDetails.ScheduledOn, gameId != 0 ? (int?)gameId : null);
        }

        protected override bool IsGameLockedByThisMachine(string fixtureId)
        {
            // This blocks on the async status call. It runs while the base class holds its sync
            // lock, because StartHeartbeat is called inside that lock.
            var gameStatus = _remoteDataStoreService.GetGameStatus(fixtureId).GetAwaiter().GetResult();
            return gameStatus.IsGameLockedByThisMachine;
        }

        private static bool IsStatsEngineGame(QuadeTra.LiveStats.DataContracts.Events.Event @event) => @event.FixtureId.IsDwhFixtureKey();
    }
}
