/*
 * Supplies fixture events and summary metadata to the remote data store by watching the shared
 * action aggregator. The constructor subscribes to the aggregator's dispatcher and to its setup,
 * match and scoreboard events. Each metadata handler updates one in-memory FixtureMetadata and
 * raises MetadataUpdated, and each dispatched volleyball event raises EventsAdded. Start,
 * finalization and count queries read the aggregator's shared value for the fixture, while events
 * come from the repository. Only one metadata object is held, reset when bootstrapping starts, so
 * it describes whatever the aggregator last fed through.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;

public class RemoteDataStoreService : IFixtureDataProvider
    {
        private readonly ILogger<RemoteDataStoreService> _logger;
        private readonly ISharedActionAggregator _aggregator;
        private readonly IVolleyballRepository  _repository;

        /// <summary>
        /// Single mutable snapshot: handlers overwrite fields in place, and bootstrapping swaps in
        /// a fresh instance.
        /// </summary>
        private FixtureMetadata _fixtureMetadata = new();

        public event EventHandler<EventsAddedArgs> EventsAdded;
        public event EventHandler<MetadataUpdatedEventArgs> MetadataUpdated;

        public RemoteDataStoreService(
            ILogger<RemoteDataStoreService> logger,
            ISharedActionAggregator aggregator,
            IVolleyballRepository repository)
        {
            _logger = logger;
            _aggregator = aggregator;
            _repository = repository;

            _aggregator.EventDispatcher.Register<VolleyballEvent>(this, HandleEvent);
            _aggregator.BootstrappingStarted += HandleBootstrappingStarted;
            _aggregator.GameSetupEvents.GameDetailsUpdated += HandleGameDetailsUpdated;
            _aggregator.GameSetupEvents.TeamDetailsUpdated += HandleTeamDetailsUpdated;
            _aggregator.GameSetupEvents.SetupConfirmed += HandleSetupConfirmed;
            // Start, end and finalization share one handler. It reads the resulting state from the
            // aggregator rather than from the event arguments.
            _aggregator.MatchEvents.MatchStarted += HandleGameStateUpdated;
            _aggregator.MatchEvents.MatchEnded += HandleGameStateUpdated;
            _aggregator.MatchEvents.MatchFinalized += HandleGameStateUpdated;
            _aggregator.ScoreboardEvents.EndedGamesetsUpdated += HandleEndedGamesetsUpdated;
        }

        public Event[] GetEvents(string fixtureId, int fromSequenceNoExclusive, int limit)
        {
            return _repository.GetEvents(fixtureId, fromSequenceNoExclusive, limit);
        }

        public bool IsMatchStarted(string fixtureId)
        {
            var sharedValue = _aggregator.GetSharedValue(fixtureId);
            // Any state other than NotStarted, including SetupCompleted, counts as started.
            return sharedValue.Setup.GameState != GameState.NotStarted;
        }

        public bool IsMatchFinalized(string fixtureId)
        {
            var sharedValue = _aggregator.GetSharedValue(fixtureId);
            return sharedValue.Setup.IsMatchFinalized;
        }

        /// <summary>
        /// Returns null until the match is finalized; after that it returns the last event sequence
        /// number.
        /// </summary>
        public int? GetFinalizationEventSeqNo(string fixtureId)
        {
            var sharedValue = _aggregator.GetSharedValue(fixtureId);
            if (!sharedValue.Setup.IsMatchFinalized)
            {
                return null;
            }
            return sharedValue.LastEventSequenceNo;
        }

        public int GetTotalEventsCount(string fixtureId)
        {
            var sharedValue = _aggregator.GetSharedValue(fixtureId);
            // The last sequence number is used as the count; for example, events numbered 1 to 40
            // give 40.
            return sharedValue.LastEventSequenceNo;
        }

        public string GetMetadata(string fixtureId)
        {
            return RemoteDataStoreSerializer.Serialize(_fixtureMetadata);
        }

        private void HandleBootstrappingStarted(BootstrappingStatusEventArgs e)
        {
            // A new instance is created rather than clearing fields, so values from earlier input
            // do not carry into the rebuilt state.
            _fixtureMetadata = new FixtureMetadata();
        }

        private void HandleEvent(VolleyballEvent @event)
        {
            RaiseEventsAdded(@event.FixtureId);
        }

        private void HandleGameDetailsUpdated(object sender, GameDetailsUpdatedEventArgs e)
        {
            _fixtureMetadata.ScheduledOn = e.GameDetails.ScheduledOn;
            _fixtureMetadata.CompetitionName = e.GameDetails.CompetitionName;
            _fixtureMetadata.Court = e.GameDetails.Court;
            RaiseMetadataUpdated(e.FixtureId);
        }

        private void HandleTeamDetailsUpdated(object sender, TeamDetailsUpdatedEventArgs e)
        {
            // Only domain updates change the team names. Other team-detail updates are ignored and
            // raise no MetadataUpdated.
            if (!e.IsDomainUpdate)
            {
                return;
            }

            _fixtureMetadata.TeamOneName = e.TeamOneDetails.Name;
            _fixtureMetadata.TeamTwoName = e.TeamTwoDetails.Name;
            RaiseMetadataUpdated(e.FixtureId);
        }

        private void HandleSetupConfirmed(object sender, SetupConfirmedEventArgs e)
        {
            // Setup confirmation is treated as a state change, so the metadata takes the game
            // state the aggregator holds after setup.
            HandleGameStateUpdated(sender, e);
        }

        private void HandleEndedGamesetsUpdated(object sender, EndedGamesetsUpdatedEventArgs e)
        {
            // Counts ended sets by winner. For example, winners TeamOne, TeamTwo, TeamOne give 2
            // and 1, and a set with any other winner value counts for neither team.
            _fixtureMetadata.TeamOneGamesetsWon = e.GamesetScoreResult.Count(x => x.WinnerTeamId == TeamId.TeamOne);
            _fixtureMetadata.TeamTwoGamesetsWon = e.GamesetScoreResult.Count(x => x.WinnerTeamId == TeamId.TeamTwo);
            RaiseMetadataUpdated(e.FixtureId);
        }

        private void HandleGameStateUpdated(object sender, BaseEventArgs e)
        {
            var sharedValue = _aggregator.GetSharedValue(e.FixtureId);
            _fixtureMetadata.GameState = sharedValue.Setup.GameState;
            RaiseMetadataUpdated(e.FixtureId);
        }

        private void RaiseMetadataUpdated(string fixtureId)
        {
            try
            {
                // Subscriber exceptions are logged and swallowed, so a failing listener does not
                // break the aggregator event handling that triggered this call.
                MetadataUpdated?.Invoke(this, new MetadataUpdatedEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error handling MetadataUpdated event");
            }
        }

        private void RaiseEventsAdded(string fixtureId)
        {
            try
            {
                // EventsAdded subscribers are isolated in the same way; their exceptions are
                // logged and swallowed.
                EventsAdded?.Invoke(this, new EventsAddedArgs(fixtureId));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error handling $EventsAdded");
            }
        }
    }
