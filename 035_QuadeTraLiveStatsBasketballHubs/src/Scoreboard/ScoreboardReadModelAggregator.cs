/*
 * Builds a per-fixture scoreboard read model from a live basketball event stream. The constructor
 * registers one ApplyEvent overload per event type with the base dispatcher. Setup events fill
 * team names, colors, rosters and on-court flags, and match-state and clock events overwrite those
 * fields. Every statistical event rebuilds team figures from the box score service through
 * UpdateScoreboard. Changes are published with RaiseStateChanged but suppressed while the value is
 * rebootstrapping, and the base class then calls AfterRebootstrap for one full refresh.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    /// <summary>
    /// Holds one ScoreboardValue per fixture id in the base aggregator; every handler reaches it
    /// through GetOrCreateAggregatedValue keyed by the event's FixtureId.
    /// </summary>
    public sealed class ScoreboardReadModelAggregator : ReadModelAggregator<ScoreboardValue>
    {
        /// <summary>
        /// Source of team and player figures; it is queried afresh on every scoreboard refresh
        /// rather than fed individual events.
        /// </summary>
        private readonly BoxScoreService _boxScoreService;
        /// <summary>
        /// Converts first-version team events into their V2 form so both versions share one
        /// handler.
        /// </summary>
        private readonly IEventBackwardsResolver _eventBackwardsResolver;

        public ScoreboardReadModelAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            BoxScoreService boxScoreService,
            IEventBackwardsResolver eventBackwardsResolver)
            : base(eventStreamSubscriber)
        {
            _boxScoreService = boxScoreService;
            _eventBackwardsResolver = eventBackwardsResolver;

            // Each Register call binds the method group to the ApplyEvent overload whose parameter
            // matches the type argument, so supporting a new event type needs both a registration
            // here and a matching overload below.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);

            Dispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCancelledEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchEarlyFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);

            Dispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);

            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedToPersonEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, ApplyEvent);

            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalTeamUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);

            Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Reads through the same per-fixture entry that the handlers write to, so callers see
        /// whatever state the last applied event left.
        /// </summary>
        public ScoreboardViewModel GetScoreboardViewModel(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).Scoreboard;
        }

        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            // The international-names flag is read only when a roster event is applied, so players
            // already on the scoreboard keep their current names until the next TeamPlayersUpdated
            // event.
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.UseInternationalNamesForPlayers = @event.Options.NameDisplayInternationalFormat;
            // No state change is raised here; the flags become visible with the next published
            // change.
            value.ScoreboardEnabled = @event.Options.Scoreboard;
        }

        /// <summary>
        /// The V1 event is resolved into a V2 event and handed to the V2 overload, so the update
        /// and publish rules below apply to both versions.
        /// </summary>
        private void ApplyEvent(TeamGeneralInfoUpdatedEventDto @event) => ApplyEvent(_eventBackwardsResolver.ResolveTeamDetails(@event));

        private void ApplyEvent(TeamGeneralInfoUpdatedEventDtoV2 @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var teamViewModel = value.GetTeamViewModel(@event.TeamId);

            teamViewModel.Name = @event.TeamInfo.Name;
            teamViewModel.Code = @event.TeamInfo.ShortCode;
            teamViewModel.PrimaryColor = @event.TeamInfo.PrimaryColor;
            teamViewModel.SecondaryColor = @event.TeamInfo.SecondaryColor;

            // Before the match leaves NotStarted, team details are stored silently. Here the
            // change is only published, not recomputed from the box score, because names and
            // colors do not affect statistics.
            if (!value.IsRebootstrapping && value.MatchState != MatchStateDto.NotStarted)
            {
                RaiseStateChanged(@event.FixtureId);
            }
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event) => ApplyEvent(_eventBackwardsResolver.ResolveTeamPlayers(@event));

        private void ApplyEvent(TeamPlayersUpdatedEventDtoV2 @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var teamViewModel = value.GetTeamViewModel(@event.TeamId);
            var useInternationalNames = value.UseInternationalNamesForPlayers;

            // Inactive players are dropped and the rest are ordered by SortableShirtNumber. The
            // whole array is replaced with new instances, so on-court flags set by earlier events
            // are not carried over until the next on-court or starting-five event.
            teamViewModel.Players = @event.Players
                .Where(p => p.IsActive)
                .Select(p => new PlayerViewModel(p.Id.LiveStatsId, p.ShirtNumber, ConstructPlayerName(p, useInternationalNames)))
                .OrderBy(p => p.SortableShirtNumber)
                .ToArray();

            // Uses UpdateScoreboard instead of a bare publish, so the replaced player list is
            // refreshed from the box score before clients are notified.
            if (!value.IsRebootstrapping && value.MatchState != MatchStateDto.NotStarted)
            {
                UpdateScoreboard(@event.FixtureId);
            }
        }

        private void ApplyEvent(PlayersOnCourtChangedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var teamViewModel = value.GetTeamViewModel(@event.TeamId);
            var playersOnCourt = @event.PlayerOnCourtIds;

            // Players missing from the event are marked off court, and ids in the event that are
            // not in the roster are ignored. For example, with roster ids 4, 7 and 9 and an event
            // listing 7 and 12, only 7 is on court and 12 has no effect.
            foreach (var player in teamViewModel.Players)
            {
                player.IsOnCourt = playersOnCourt.Contains(player.Id);
            }

            if (!value.IsRebootstrapping && value.MatchState != MatchStateDto.NotStarted)
            {
                UpdateScoreboard(@event.FixtureId);
            }
        }

        /// <summary>
        /// Sets both teams at once from a single event. Unlike the other setup handlers, it
        /// publishes whatever the match state is, including NotStarted; only rebootstrapping
        /// suppresses it.
        /// </summary>
        private void ApplyEvent(StartingFiveUpdatedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var team1 = value.GetTeamViewModel(TeamIdDto.Team1);
            var team2 = value.GetTeamViewModel(TeamIdDto.Team2);
            var team1Starters = @event.Team1StartingFive;
            var team2Starters = @event.Team2StartingFive;

            foreach (var player in team1.Players)
            {
                player.IsOnCourt = team1Starters.Contains(player.Id);
            }

            foreach (var player in team2.Players)
            {
                player.IsOnCourt = team2Starters.Contains(player.Id);
            }

            if (!value.IsRebootstrapping)
            {
                RaiseStateChanged(@event.FixtureId);
            }
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            // Clears the fixture's aggregated state without raising a state change.
            value.Reset();
        }

        /// <summary>
        /// Match-state handlers only record the state. They never publish, but the recorded state
        /// decides whether later team and roster changes are published.
        /// </summary>
        private void ApplyEvent(PregameStartedEventDto @event) => UpdateMatchState(@event.FixtureId, MatchStateDto.PreGame);

        private void ApplyEvent(MatchStartedEventDto @event) => UpdateMatchState(@event.FixtureId, MatchStateDto.InGame);

        private void ApplyEvent(MatchCancelledEventDto @event) => UpdateMatchState(@event.FixtureId, MatchStateDto.Cancelled);

        private void ApplyEvent(MatchFinishedEventDto @event) => UpdateMatchState(@event.FixtureId, MatchStateDto.Finished);

        /// <summary>
        /// An early finish is recorded as Finished, the same as a normal finish, so the scoreboard
        /// cannot tell the two apart.
        /// </summary>
        private void ApplyEvent(MatchEarlyFinishedEventDto @event) => UpdateMatchState(@event.FixtureId, MatchStateDto.Finished);

        private void ApplyEvent(MatchCompletedEventDto @event) => UpdateMatchState(@event.FixtureId, MatchStateDto.Completed);

        private void ApplyEvent(ClockStartedEventDto @event) => UpdateGameClockState(@event.FixtureId, @event.ClockState);

        private void ApplyEvent(ClockStoppedEventDto @event) => UpdateGameClockState(@event.FixtureId, @event.ClockState);

        /// <summary>
        /// An adjustment carries the clock state after the change, so the scoreboard reflects the
        /// corrected time rather than the state before it.
        /// </summary>
        private void ApplyEvent(ClockAdjustedEventDto @event) => UpdateGameClockState(@event.FixtureId, @event.ClockStateAfterAdjustment);

        /// <summary>
        /// Every statistical handler from here on ignores the event's contents and triggers a full
        /// recompute from the box score. An insert, edit or removal therefore gives the same result
        /// as replaying the whole game.
        /// </summary>
        private void ApplyEvent(FoulRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FoulDoubleRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FoulAllocatedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FoulAllocatedToPersonEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FoulTypeAssignedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FoulInsertedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FoulEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FreeThrowRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FreeThrowInsertedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FreeThrowEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(ReboundRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(ReboundEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FieldGoalRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FieldGoalTeamUpdatedEventDto updatedEvent) => UpdateScoreboard(updatedEvent.FixtureId);

        private void ApplyEvent(FieldGoalInsertedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(FieldGoalEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(AssistRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(AssistEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(BlockRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(BlockEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(StealRegisteredEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(StealEditedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(GameActionRemovedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event) => UpdateScoreboard(@event.FixtureId);

        /// <summary>
        /// Handlers skip box-score refreshes while rebootstrapping, so this single refresh covers
        /// everything replayed. It only takes effect if IsRebootstrapping is already false when the
        /// base class calls it, because UpdateScoreboard returns early otherwise.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreboardValue aggregatedValue)
        {
            UpdateScoreboard(aggregatedValue, fixtureId);
        }

        /// <summary>
        /// Overwrites the state unconditionally, so a later event of an earlier phase, such as
        /// PregameStarted after MatchStarted, moves the state back.
        /// </summary>
        private void UpdateMatchState(string fixtureId, MatchStateDto matchState)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            value.MatchState = matchState;
        }

        private void UpdateGameClockState(string fixtureId, ClockStateDto clockState)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            // Replaces the whole clock view model rather than mutating it. The cast truncates
            // fractional milliseconds, so a remaining time of 1234.7 ms is stored as 1234, and
            // 9:59.5 becomes 599500. No state change is raised here.
            value.GameClock = new Match.GameClockViewModel()
            {
                IsRunning = clockState.IsRunning,
                RemainingTimeMilliseconds = (int)clockState.RemainingTime.TotalMilliseconds,
                TimeStampUtc = clockState.TimeStampUtc
            };
        }

        /// <summary>
        /// Entry point for event handlers that only have a fixture id. AfterRebootstrap calls the
        /// overload below directly with the value it already holds.
        /// </summary>
        private void UpdateScoreboard(string fixtureId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            UpdateScoreboard(value, fixtureId);
        }

        private void UpdateScoreboard(ScoreboardValue scoreboardValue, string fixtureId)
        {
            // The timing scope wraps the whole refresh, including the early return and the error
            // path.
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    // Suppresses the box-score lookup and publish during replay; AfterRebootstrap
                    // performs the one refresh instead.
                    if (scoreboardValue.IsRebootstrapping)
                    {
                        return;
                    }

                    // The box score is fetched once, and both teams are updated from that same
                    // snapshot before a single publish, so clients never see one team refreshed
                    // and the other stale from separate fetches.
                    var fixtureBoxScore = _boxScoreService.GetBoxScore(fixtureId);

                    scoreboardValue.UpdateFromBoxScore(TeamIdDto.Team1, fixtureBoxScore.Team1BoxScore);
                    scoreboardValue.UpdateFromBoxScore(TeamIdDto.Team2, fixtureBoxScore.Team2BoxScore);

                    RaiseStateChanged(fixtureId);
                }
                catch (Exception ex)
                {
                    // Any failure is logged and swallowed so a single bad refresh does not stop
                    // event processing. If team 1 was already updated when team 2 throws, the
                    // value keeps that partial update and no state change is raised.
                    Logger.Error(ex, "Error updating scoreboard");
                }
            }
        }

        /// <summary>
        /// A non-blank ScoreboardName always wins. Otherwise the name is the first initial plus
        /// surname, taken from either the international or the local fields.
        /// </summary>
        private static string ConstructPlayerName(PlayerInfoDtoV2 playerInfo, bool useInternationalNames)
        {
            if (!string.IsNullOrWhiteSpace(playerInfo.ScoreboardName))
            {
                return playerInfo.ScoreboardName;
            }

            // International names are used only when the flag is on and both international parts
            // are non-blank, so the two name sources are never mixed. For example, with
            // international first name "Sam" but a blank international surname, the local name and
            // surname are used instead.
            useInternationalNames = useInternationalNames
                && !string.IsNullOrWhiteSpace(playerInfo.InternationalName)
                && !string.IsNullOrWhiteSpace(playerInfo.InternationalSurname);
            var firstName = useInternationalNames ? playerInfo.InternationalName : playerInfo.Name;
            var surname = useInternationalNames ? playerInfo.InternationalSurname : playerInfo.Surname;

            // With first name "Sam" and surname "Doe" the result is "S. Doe". A blank first name
            // yields the surname alone, which may itself be blank or null.
            return string.IsNullOrWhiteSpace(firstName)
                ? surname
                : $"{firstName[0]}. {surname}";
        }
    }
}
