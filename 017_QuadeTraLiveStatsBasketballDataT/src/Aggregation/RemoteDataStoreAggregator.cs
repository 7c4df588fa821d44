/*
 * Builds a per-fixture read model for the remote data store feed from the basketball event stream
 * and serves it back through IFixtureDataProvider. The constructor registers one ApplyEvent
 * overload per event type with the base dispatcher. Each handler fetches the fixture's
 * RemoteDataStoreValue and writes play events, sequence numbers, game state or metadata into it.
 * Appending a play event raises EventsAdded only when publishing is enabled for the fixture, and
 * state changes routed through UpdateValue raise MetadataUpdated. Readers then call GetEvents,
 * GetMetadata and the other query methods, which read the same per-fixture value.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.DataTransfer.Extensions;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.RemoteStorage.Utils;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.Aggregation
{
    public sealed class RemoteDataStoreAggregator : ReadModelAggregator<RemoteDataStoreValue>, IFixtureDataProvider
    {
        /// <summary>
        /// Answers two different questions for the RemoteDataStore feed: IsCovered, used as the
        /// dispatcher check, and IsEnabled, used to gate EventsAdded.
        /// </summary>
        private readonly IPublishStateHandler _publishStateHandler;
        private readonly IEventBackwardsResolver _eventBackwardsResolver;
        /// <summary>
        /// Read only by GetMetadata, to overlay the names format chosen for the local game.
        /// </summary>
        private readonly ILocalGameRepository _localGameRepository;
        
        /// <summary>
        /// Raised with only the fixture id, so a subscriber must query GetEvents to learn what was
        /// added.
        /// </summary>
        public event EventHandler<EventsAddedArgs> EventsAdded;
        public event EventHandler<MetadataUpdatedEventArgs> MetadataUpdated;

        public RemoteDataStoreAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            IPublishStateHandler publishStateHandler,
            IEventBackwardsResolver eventBackwardsResolver,
            ILocalGameRepository localGameRepository)
            : base(eventStreamSubscriber)
        {
            _publishStateHandler = publishStateHandler;
            _eventBackwardsResolver = eventBackwardsResolver;
            _localGameRepository = localGameRepository;

            // Every registration passes IsPublishable alongside its handler, so the same coverage
            // check accompanies each event type; V1 and V2 detail events are registered
            // separately.
            Dispatcher.Register<MatchCompletedEventDto>(
                this,
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<EventDto>(
                this,
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<MatchStartedEventDto>(
                this,
                ApplyEvent,
                IsPublishable);
            
            Dispatcher.Register<PregameStartedEventDto>(
                this,
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<MatchCancelledEventDto>(
                this,
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<MatchFinishedEventDto>(
                this,
                ApplyEvent,
                IsPublishable);
            
            Dispatcher.Register<MatchEarlyFinishedEventDto>(
                this,
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<StatisticiansUpdatedEventDto>(
                this, 
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(
                this, 
                ApplyEvent,
                IsPublishable);
            
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(
                this,
                ApplyEvent,
                IsPublishable);

            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(
                this, 
                ApplyEvent,
                IsPublishable);
            
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(
                this, 
                ApplyEvent,
                IsPublishable);
        }

        /// <summary>
        /// Separate from IsPublishable, which reads IsCovered: a fixture can be covered, so its
        /// events are handed to the handlers, while notifications stay off.
        /// </summary>
        private bool IsPublishEnabled(string fixtureId)
        {
            return _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataStore).IsEnabled;
        }
        
        private bool IsPublishable(Event @event)
        {
            return _publishStateHandler.GetPublishState(@event.FixtureId, FeedType.RemoteDataStore).IsCovered;
        }

        /// <summary>
        /// Records the finalization point and marks the game Completed. Unlike the UpdateValue
        /// handlers it raises no MetadataUpdated, so this state change sends no notification from
        /// here.
        /// </summary>
        private void ApplyEvent(MatchCompletedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);

            // IsMatchFinalized and GetFinalizationEventSeqNo read this sequence number.
            value.SetGameFinalizationEventSequenceNo(@event.SequenceNo);
            value.SetGameState(MatchStateDto.Completed);
        }

        /// <summary>
        /// Follows the same pattern as MatchCompleted: it stores the start sequence number that
        /// IsMatchStarted checks, sets InGame, and raises no notification.
        /// </summary>
        private void ApplyEvent(MatchStartedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);

            value.SetGameStartEventSequenceNo(@event.SequenceNo);
            value.SetGameState(MatchStateDto.InGame);
        }

        private void ApplyEvent(StatisticiansUpdatedEventDto @event)
        {
            // Prefers the statistician with the operator role and falls back to the first in the
            // list. If the list is empty, First throws InvalidOperationException.
            var mainStatistician = @event.Statisticians.FirstOrDefault(x => x.Role == StatisticianRoleDto.Opertator)
                                   ?? @event.Statisticians.First();

            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            // Stored as name and surname joined by one space, e.g. Name "A" and Surname "B" give
            // "A B".
            value.SetStatisticianName($"{mainStatistician.Name} {mainStatistician.Surname}");
        }
        
        /// <summary>
        /// Converts the older event shape through the resolver and passes the result back to
        /// ApplyEvent, where overload resolution picks the method for the resolver's return type.
        /// </summary>
        private void ApplyEvent(GeneralGameDetailsUpdatedEventDto @event)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveGameDetails(@event));
        }
        
        private void ApplyEvent(GeneralGameDetailsUpdatedEventDtoV2 @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);

            value.SetGameStartTimeUtc(@event.GameDetails.ScheduledOn);
            value.SetCompetitionName(@event.GameDetails.CompetitionName);
        }

        /// <summary>
        /// Uses the same conversion as the game details handler, but through the team resolver.
        /// </summary>
        private void ApplyEvent(TeamGeneralInfoUpdatedEventDto @event)
        {
            ApplyEvent(_eventBackwardsResolver.ResolveTeamDetails(@event));
        }
        
        private void ApplyEvent(TeamGeneralInfoUpdatedEventDtoV2 @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);

            // Any team id other than Team1 is treated as the second team.
            if (@event.TeamId == TeamIdDto.Team1)
            {
                value.SetTeam1Name(@event.TeamInfo.Name);
            }
            else
            {
                value.SetTeam2Name(@event.TeamInfo.Name);
            }
        }

        /// <summary>
        /// Stores the play event keyed by its sequence number; a repeated sequence number keeps the
        /// first event. The event is stored even when publishing is disabled, so later GetEvents
        /// calls still return it; only the notification is skipped.
        /// </summary>
        private void ApplyEvent(EventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.AddEvent(@event);

            if (IsPublishEnabled(@event.FixtureId))
            {
                RaiseEventsAdded(@event.FixtureId);
            }
        }

        /// <summary>
        /// PregameStarted, MatchCancelled, MatchFinished and MatchEarlyFinished all go through
        /// UpdateValue, so each of them raises MetadataUpdated after its change.
        /// </summary>
        private void ApplyEvent(PregameStartedEventDto @event)
        {
            UpdateValue(@event.FixtureId, value =>
            {
                value.SetGameState(MatchStateDto.PreGame);
            });
        }

        private void ApplyEvent(MatchCancelledEventDto @event)
        {
            UpdateValue(@event.FixtureId, value =>
            {
                value.SetGameState(MatchStateDto.Cancelled);
            });
        }

        /// <summary>
        /// Sets a regular finish. The early-finish handler below sets the same Finished state and
        /// differs only in the finish type.
        /// </summary>
        private void ApplyEvent(MatchFinishedEventDto @event)
        {
            UpdateValue(@event.FixtureId, value =>
            {
                value.SetGameState(MatchStateDto.Finished);
                value.SetGameFinishType(FinishStateDto.Regular);
            });
        }

        private void ApplyEvent(MatchEarlyFinishedEventDto @event)
        {
            UpdateValue(@event.FixtureId, value =>
            {
                value.SetGameState(MatchStateDto.Finished);
                value.SetGameFinishType(FinishStateDto.Early);
            });
        }
        
        
        /// <summary>
        /// Applies the change first and then raises MetadataUpdated unconditionally, without the
        /// publish-enabled check that gates EventsAdded.
        /// </summary>
        private void UpdateValue(string fixtureId, Action<RemoteDataStoreValue> update)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            update(value);
            
            RaiseMetadataUpdated(fixtureId);
        }

        /// <summary>
        /// Subscriber exceptions are logged and swallowed so they do not escape into event
        /// application. A throwing subscriber still stops any later subscribers of that same
        /// invocation.
        /// </summary>
        private void RaiseEventsAdded(string fixtureId)
        {
            try
            {
                EventsAdded?.Invoke(this, new EventsAddedArgs(fixtureId));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error when handling $EventsAdded");
            }
        }
        
        /// <summary>
        /// Handles exceptions the same way as RaiseEventsAdded.
        /// </summary>
        private void RaiseMetadataUpdated(string fixtureId)
        {
            try
            {
                MetadataUpdated?.Invoke(this, new MetadataUpdatedEventArgs(fixtureId));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error when handling $MetadataUpdated");
            }
        }
        
        /// <summary>
        /// After a fixture's value is rebuilt, a single EventsAdded is raised when publishing is
        /// enabled, so consumers can re-read its events. No MetadataUpdated is raised here.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, RemoteDataStoreValue aggregatedValue)
        {
            if (IsPublishEnabled(fixtureId))
            {
                RaiseEventsAdded(fixtureId);
            }
        }

        #region IFixtureDataProvider implementation 

        /// <summary>
        /// Returns events whose sequence numbers are above fromSequenceNoExclusive, in ascending
        /// order, at most limit of them.
        /// </summary>
        public Event[] GetEvents(string fixtureId, int fromSequenceNoExclusive, int limit) 
            => GetOrCreateAggregatedValue(fixtureId).GetEvents(fromSequenceNoExclusive, limit);

        public bool IsMatchFinalized(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).IsGameFinalized;

        public bool IsMatchStarted(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).IsGameStarted;

        /// <summary>
        /// Null until a MatchCompleted event has been applied for the fixture, and again after a
        /// rebootstrap.
        /// </summary>
        public int? GetFinalizationEventSeqNo(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetGameFinalizationEventSequenceNo();

        /// <summary>
        /// Counts every stored event, regardless of any read position.
        /// </summary>
        public int GetTotalEventsCount(string fixtureId) 
            => GetOrCreateAggregatedValue(fixtureId).GetEventCount();

        /// <summary>
        /// Serializes the metadata returned by the value. When a local game exists, its UI names
        /// format replaces NamesFormat before serialization; otherwise NamesFormat stays as
        /// returned.
        /// </summary>
        public string GetMetadata(string fixtureId)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            var localGame = _localGameRepository.Get(fixtureId);

            var metadata = aggregatedValue.GetMetadata();
            if (localGame != null)
            {
                metadata.NamesFormat = localGame.UiNamesFormat.ToEventNamesFormat();
            }
            
            return RemoteDataStoreSerializer.Serialize(metadata);
        }

        #endregion
    }
}
