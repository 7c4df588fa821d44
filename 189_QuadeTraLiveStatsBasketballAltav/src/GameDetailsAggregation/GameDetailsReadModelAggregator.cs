/*
 * Builds a per-fixture read model of game details from an event stream and answers report queries
 * from it. The constructor registers one handler for each of eleven event types with the
 * dispatcher. Each handler looks up the fixture's GameDetailsValue with GetOrCreateAggregatedValue
 * and overwrites one section of it with the event's payload, so the last event of a type wins. The
 * query methods read the same per-fixture value, so a report reflects whatever events for that
 * fixture have been applied so far.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportHeader;
using System.Linq;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation
{
    public class GameDetailsReadModelAggregator : AltavelReadModelAggregator<GameDetailsValue>
    {
        /// <summary>
        /// The handlers registered here are the only way this aggregator changes its state, so an
        /// event type left out of this list is ignored.
        /// </summary>
        public GameDetailsReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamMembersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OfficialsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Delegates header building to the aggregated value, so the header's team, official and
        /// rule data come from the most recent update events for the fixture.
        /// </summary>
        internal ReportHeaderModel ConstructReportHeader(
            string fixtureId,
            string reportName,
            DateTime reportGenerationDate,
            NamesFormat nameFormat)
        {
            var aggregate = GetOrCreateAggregatedValue(fixtureId);

            return aggregate.CreateReportHeader(reportName, reportGenerationDate, nameFormat);
        }

        /// <summary>
        /// Returns the live aggregated instance itself, so callers see later event updates and any
        /// changes they make affect the stored state.
        /// </summary>
        internal GameDetailsValue GetGameDetails(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId);
        }

        internal LicenseOptionsDto GetLicenseOptions(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).LicenseOptions;
        }

        /// <summary>
        /// No extra work is done once the base class rebuilds a fixture's value, because every
        /// section of the value is rebuilt from events.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GameDetailsValue aggregatedValue)
        {
        }

        /// <summary>
        /// Clearing resets the existing aggregate rather than replacing it, so references already
        /// handed out by GetGameDetails see the cleared state.
        /// </summary>
        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.Clear();
        }

        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.LicenseOptions = @event.Options;
        }

        private void ApplyEvent(MatchStartedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.GameStartedUtcTimeStamp = @event.UtcEventTime;
        }

        private void ApplyEvent(MatchFinishedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.GameEndedUtcTimeStamp = @event.UtcEventTime;
        }

        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            // Builds a new Period from the event's number and overtime flag, so the stored value
            // does not hold the event DTO's period object.
            aggregate.LastStartedPeriod = new Period(@event.Period.Number, @event.Period.IsOvertime);
        }

        private void ApplyEvent(GeneralGameDetailsUpdatedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.GeneralGameInfo = @event.GameDetails;
        }

        private void ApplyEvent(TeamGeneralInfoUpdatedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            // Any team id other than Team1, including an unspecified one, is written to Team2.
            if (@event.TeamId == TeamIdDto.Team1)
            {
                aggregate.Team1.Details = @event.TeamInfo;
            }
            else aggregate.Team2.Details = @event.TeamInfo;
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            if (@event.TeamId == TeamIdDto.Team1)
            {
                aggregate.Team1.Players = @event.Players;
            }
            else aggregate.Team2.Players = @event.Players;
        }

        private void ApplyEvent(TeamMembersUpdatedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            // Members flagged as deleted are dropped and the rest are copied into a new array. For
            // example, 5 incoming members with 1 deleted leave 4 stored.
            var members = @event.Members.Where(m => !m.IsDeleted).ToArray();

            if (@event.TeamId == TeamIdDto.Team1)
            {
                aggregate.Team1.Members = members;
            }
            else aggregate.Team2.Members = members;
        }

        private void ApplyEvent(OfficialsUpdatedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.Officials = @event.Officials;
        }

        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregate.GameRules = @event.GameRules;
        }
    }
}
