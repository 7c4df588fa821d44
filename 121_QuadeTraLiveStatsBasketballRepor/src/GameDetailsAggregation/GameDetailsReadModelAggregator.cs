/*
 * Keeps one GameDetailsValue per fixture up to date from the live event stream and serves it to
 * report builders. The constructor registers one handler per event type with the base Dispatcher.
 * Every handler looks up, or creates, the value for the event's FixtureId and overwrites one slice
 * of it, so the latest event of a kind replaces earlier ones rather than merging with them. The
 * internal query methods read that same per-fixture value, so a report reflects whatever events
 * have been applied so far.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.ReportingService.GameDetailsAggregation
{
    public class GameDetailsReadModelAggregator : ReadModelAggregator<GameDetailsValue>
    {
        public GameDetailsReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
        {
            // Each Register call binds an event DTO type to the matching ApplyEvent overload; an
            // event type not registered here is never applied to the value.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);

            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamMembersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OfficialsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<CommentsUpdatedEventDto>(this, ApplyEvent);

            Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Builds the report header model from the fixture's current state;
        /// GameDetailsValue.GetGameDetailsModel does the field mapping.
        /// </summary>
        internal GameDetailsModel GetGameDetailsModel(string fixtureId, string reportName, DateTime reportGenerationDate, NamesFormat nameFormat, MatchTimeRange timeRange)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetGameDetailsModel(reportName, reportGenerationDate, nameFormat, timeRange);
        }

        internal GameDetailsValue GetGameDetails(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId);
        }

        internal LicenseOptionsDto GetLicenseOptions(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).LicenseOptions;
        }

        /// <summary>
        /// Reads through GeneralGameInfo, which is null on a fresh or cleared value, so a general
        /// game details event must have been applied first.
        /// </summary>
        internal CourtTypeDto? GetCourtType(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GeneralGameInfo.CourtType;
        }

        /// <summary>
        /// GameDetailsValue clears itself in its own StartRebootstrapping override, and this hook
        /// adds nothing further.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GameDetailsValue aggregatedValue)
        {
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            // Clears the existing instance in place rather than replacing it, so anything already
            // holding this value sees the reset state.
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.Clear();
        }
        
        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.LicenseOptions = @event.Options;
        }

        private void ApplyEvent(MatchStartedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Start and finish are stored as the events' UTC times. GameDetailsValue subtracts one
            // from the other for the game duration, and a stored finish time on its own makes
            // IsFinished true.
            aggregatedValue.GameStartedUtcTimeStamp = @event.UtcEventTime;
        }

        private void ApplyEvent(MatchFinishedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.GameEndedUtcTimeStamp = @event.UtcEventTime;
        }

        private void ApplyEvent(MatchCompletedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Completion is tracked apart from finishing: IsFinalized comes only from this event,
            // while IsFinished comes from MatchFinished.
            aggregatedValue.IsFinalized = true;
        }

        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Only the number and the overtime flag are copied into a new Period, so the stored
            // value does not keep the event DTO.
            aggregatedValue.LastStartedPeriod = new Period(@event.Period.Number, @event.Period.IsOvertime);
        }
        
        private void ApplyEvent(PeriodConfirmedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.LastConfirmedPeriod = new Period(@event.Period.Number, @event.Period.IsOvertime);
        }

        private void ApplyEvent(GeneralGameDetailsUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.GeneralGameInfo = @event.GameDetails;
            // A missing conference flag is stored as false.
            aggregatedValue.IsConferenceGame = @event.GameDetails.IsConferenceGame.GetValueOrDefault();
        }

        private void ApplyEvent(TeamGeneralInfoUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // Any team id other than Team1 is written to Team2.
            if (@event.TeamId == DataContracts.TeamIdDto.Team1)
            {
                aggregatedValue.Team1.Details = @event.TeamInfo;
            }
            else
            {
                aggregatedValue.Team2.Details = @event.TeamInfo;
            }
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            if (@event.TeamId == DataContracts.TeamIdDto.Team1)
            {
                // Players are stored unfiltered, inactive ones included; ScoresheetTeamInfo keeps
                // only those with IsActive.
                aggregatedValue.Team1.Players = @event.Players;
            }
            else
            {
                aggregatedValue.Team2.Players = @event.Players;
            }
        }


        private void ApplyEvent(TeamMembersUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            
            // remove deleted team members since they should not appear on the scoresheet
            var members = @event.Members.Where(m => !m.IsDeleted).ToArray();

            if (@event.TeamId == DataContracts.TeamIdDto.Team1)
            {
                aggregatedValue.Team1.Members = members;
            }
            else
            {
                aggregatedValue.Team2.Members = members;
            }
        }

        private void ApplyEvent(OfficialsUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Officials are stored as sent, including entries flagged deleted; GetGameDetailsModel
            // skips those when it builds the header.
            aggregatedValue.Officials = @event.Officials;
        }

        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Replaces the rules as a whole; GetGameDetailsModel reads the period count and the
            // period lengths from them.
            aggregatedValue.GameRules = @event.GameRules;
        }

        private void ApplyEvent(CommentsUpdatedEventDto @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.Comments = @event.Comments;
        }
    }
}
