/*
 * Builds per-fixture match-setup state from domain events and answers queries about it. The
 * constructor registers one handler for the base Event type. HandleEvent fetches or creates the
 * GameSetupValue for the event's fixture, locks it, and uses dynamic dispatch to pick the
 * ApplyEvent overload for the event's run-time type. Each overload translates the event payload
 * into the Models types and hands it to a GameSetupValue update method, which replaces whole
 * fields or derives player and phase lists from them. The query methods read fields of that same
 * value, and PhaseEndTimesProvider turns its rules into cumulative phase end times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.V2;
using ReadModelAggregatorBase = QuadeTra.LiveStats.Aggregation.V2.ReadModelAggregatorBase<QuadeTra.LiveStats.Football.Aggregators.GameSetup.GameSetupValue>;
using IEventStreamSubscriber = QuadeTra.LiveStats.Aggregation.V2.IEventStreamSubscriber;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup
{
    public sealed class GameSetupAggregator : ReadModelAggregatorBase
    {
        public GameSetupAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            // A single registration for the base Event type; routing to a specific event class
            // happens inside HandleEvent rather than through one registration per class.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        private void HandleEvent(Event @event)
        {
            try
            {
                var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
                // Events applied under this lock do not interleave for the same fixture value.
                lock (gameSetupValue)
                {
                    // The dynamic cast defers overload resolution to run time, so the most
                    // specific ApplyEvent for the event's actual type is chosen.
                    ApplyEvent((dynamic)@event, gameSetupValue);
                }
            }
            catch (Exception ex)
            {
                // Failures in lookup, translation or applying are logged and do not propagate out
                // of the handler. An update that throws partway, such as rules stored before
                // phases are built, keeps whatever it had already written.
                Logger.Error(ex, "Error consuming event.");
            }
        }

        public Models.GameDetails GetGameDetails(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).GameDetails;

        public Models.Rules GetGameRules(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).GameRules;

        public Phase[] GetAvailablePhases(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).AvailablePhases;

        public Models.Player[] GetActivePlayers(string fixtureId, TeamId teamId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsActivePlayers.GetTeamValueOrDefault(teamId);

        public Models.Player[] GetStarters(string fixtureId, TeamId teamId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsStarters.GetTeamValue(teamId);

        public Models.Team GetTeamOne(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsDetails.TeamOneValue;

        public Models.Team GetTeamTwo(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsDetails.TeamTwoValue;

        public Models.Team GetTeam(string fixtureId, TeamId teamId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsDetails.GetTeamValueOrDefault(teamId);

        public Models.Player[] GetTeamOnePlayers(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsPlayers.TeamOneValue;

        public Models.Player[] GetTeamTwoPlayers(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsPlayers.TeamTwoValue;

        public Models.Player[] GetTeamOneActivePlayers(string fixtureId) =>
            GetActivePlayers(fixtureId, TeamId.TeamOne);

        public Models.Player[] GetTeamTwoActivePlayers(string fixtureId) =>
            GetActivePlayers(fixtureId, TeamId.TeamTwo);

        public Models.Player[] GetTeamOneStarters(string fixtureId) =>
            GetStarters(fixtureId, TeamId.TeamOne);

        public Models.Player[] GetTeamTwoStarters(string fixtureId) =>
            GetStarters(fixtureId, TeamId.TeamTwo);

        public Models.Official[] GetOfficials(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).Officials;

        /// <summary>
        /// True when the id appears in either team's Staff list; only Id is compared.
        /// </summary>
        public bool IsTeamStaff(string fixtureId, int personId)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            return gameSetupValue.TeamsDetails.TeamOneValue.Staff.Any(p => p.Id == personId) ||
                gameSetupValue.TeamsDetails.TeamTwoValue.Staff.Any(p => p.Id == personId);
        }

        public Models.TeamFormation GetTeamOneFormation(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsFormation.TeamOneValue;

        public Models.TeamFormation GetTeamTwoFormation(string fixtureId) =>
            GetOrCreateAggregatedValue(fixtureId).TeamsFormation.TeamTwoValue;

        /// <summary>
        /// Only active officials count. If several active officials share a type, the first in the
        /// array from the latest officials event wins, and if none match the result is null.
        /// </summary>
        public Models.Official GetOfficialByType(string fixtureId, OfficialType type) =>
            GetOfficials(fixtureId).FirstOrDefault(o => o.IsActive && o.Type == type);

        /// <summary>
        /// Home is derived from team one's TeamAdvantage. Home gives TeamOne, Away gives team one's
        /// opponent, and any other value also falls back to TeamOne.
        /// </summary>
        public TeamId GetHomeTeamId(string fixtureId) =>
            GetTeamOne(fixtureId).TeamAdvantage switch
            {
                TeamAdvantage.Home => TeamId.TeamOne,
                TeamAdvantage.Away => TeamId.TeamOne.Opponent(),
                _ => TeamId.TeamOne
            };

        public TeamId GetAwayTeamId(string fixtureId) =>
            GetHomeTeamId(fixtureId).Opponent();

        /// <summary>
        /// Returns null until rules are stored for the fixture; otherwise builds a new provider
        /// from the current rules on each call.
        /// </summary>
        public PhaseEndTimesProvider GetPhaseEndTimesProvider(string fixtureId)
        {
            var rules = GetGameRules(fixtureId);
            return rules != null
                ? new PhaseEndTimesProvider(rules)
                : null;
        }

        /// <summary>
        /// Returns zero when there are no rules and zero for a shootout. Regular and extra-time
        /// phases get their half length, and any other phase type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TimeSpan GetPhaseLength(string fixtureId, Phase phase) =>
            GetGameRules(fixtureId) switch
            {
                null => TimeSpan.Zero,
                var rules => phase.Type switch
                {
                    PhaseType.Regular => rules.HalfLength,
                    PhaseType.ExtraTime => rules.ExtraTimeHalfLength,
                    PhaseType.Shootout => TimeSpan.Zero,
                    _ => throw new ArgumentOutOfRangeException()
                }
            };

        /// <summary>
        /// Fallback for the dynamic call: an event type with no overload below lands here and is
        /// ignored. Without it, the run-time binder would throw for such events and each would be
        /// logged as an error.
        /// </summary>
        private static void ApplyEvent(Event @event, GameSetupValue gameSetupValue)
        {

        }

        private void ApplyEvent(GameDetailsUpdatedEvent @event, GameSetupValue gameSetupValue)
        {
            gameSetupValue.UpdateGameDetails(EventTranslator.Translate(@event.GameDetails));
        }

        private void ApplyEvent(RulesUpdatedEvent @event, GameSetupValue gameSetupValue)
        {
            gameSetupValue.UpdateGameRules(EventTranslator.Translate(@event.Rules));
        }

        private void ApplyEvent(TeamDetailsUpdatedEvent @event, GameSetupValue gameSetupValue) =>
            gameSetupValue.UpdateTeams(
                teamOne: EventTranslator.Translate(@event.TeamOne),
                teamTwo: EventTranslator.Translate(@event.TeamTwo));

        /// <summary>
        /// Both lists are translated item by item into arrays before GameSetupValue derives the
        /// active, starter and bench lists from them.
        /// </summary>
        private void ApplyEvent(PlayersUpdatedEvent @event, GameSetupValue gameSetupValue) =>
            gameSetupValue.UpdateTeamPlayers(
                newTeamOnePlayers: @event.TeamOnePlayers.Select(EventTranslator.Translate).ToArray(),
                newTeamTwoPlayers: @event.TeamTwoPlayers.Select(EventTranslator.Translate).ToArray());

        private void ApplyEvent(OfficialsUpdatedEvent @event, GameSetupValue gameSetupValue) =>
            gameSetupValue.UpdateOfficials(@event.Officials.Select(EventTranslator.Translate).ToArray());

        private void ApplyEvent(TeamFormationsUpdatedEvent @event, GameSetupValue gameSetupValue) =>
            gameSetupValue.UpdateTeamFormations(
                teamOneFormation: EventTranslator.Translate(@event.TeamOneFormation),
                teamTwoFormation: EventTranslator.Translate(@event.TeamTwoFormation));

        private void ApplyEvent(AttendanceUpdatedEvent @event, GameSetupValue gameSetupValue) =>
            gameSetupValue.UpdateAttendance(@event.Attendance);

        protected override bool RecreateAggregatedValueOnBootstrap => true;

        protected override void AfterRebootstrap(string fixtureId, GameSetupValue aggregatedValue)
        {

        }

        /// <summary>
        /// The starting state for a fixture has no details or rules, empty officials and phases,
        /// and fresh per-team containers.
        /// </summary>
        protected override GameSetupValue CreateAggregatedValue(string fixtureId) =>
            new(fixtureId);
    }

    /// <summary>
    /// Mutable state for one fixture. Each Update method replaces whole fields, except
    /// UpdateAttendance, which writes into the current GameDetails object.
    /// </summary>
    public sealed class GameSetupValue : AggregatedValueBase
    {
        internal Models.GameDetails GameDetails { get; private set; }

        internal Models.Rules GameRules { get; private set; }

        internal TeamsValue<Models.Team> TeamsDetails { get; private set; }

        internal TeamsValue<Models.Player[]> TeamsPlayers { get; private set; }

        internal TeamsValue<Models.Player[]> TeamsActivePlayers { get; private set; }

        internal TeamsValue<Models.Player[]> TeamsStarters { get; private set; }

        internal TeamsValue<Models.Player[]> TeamsPlayersOnBench { get; private set; }

        internal TeamsValue<Models.TeamFormation> TeamsFormation { get; private set; }

        internal Models.Official[] Officials { get; private set; }

        /// <summary>
        /// Rebuilt on every UpdateGameRules call and empty until rules arrive.
        /// </summary>
        internal Phase[] AvailablePhases { get; private set; }

        /// <summary>
        /// Starts every collection empty, so officials and phase queries have arrays to read before
        /// any event has been applied.
        /// </summary>
        private GameSetupValue()
        {
            TeamsDetails = new TeamsValue<Models.Team>();
            TeamsPlayers = new TeamsValue<Models.Player[]>();
            TeamsActivePlayers = new TeamsValue<Models.Player[]>();
            TeamsStarters = new TeamsValue<Models.Player[]>();
            TeamsPlayersOnBench = new TeamsValue<Models.Player[]>();
            TeamsFormation = new TeamsValue<Models.TeamFormation>();
            Officials = Array.Empty<Models.Official>();
            AvailablePhases = Array.Empty<Phase>();
        }

        public GameSetupValue(string fixtureId) : this() =>
            FixtureId = fixtureId;

        public void UpdateGameDetails(Models.GameDetails gameDetails) =>
            GameDetails = gameDetails;

        public void UpdateGameRules(Models.Rules rules)
        {
            GameRules = rules;

            // Example: two halves with extra time and shootouts allowed gives Regular 1, Regular
            // 2, ExtraTime 1, ExtraTime 2 and Shootout 1. Extra time reuses NumberOfHalves as its
            // count.
            var createdPhases = CreatePhases(PhaseType.Regular, rules.NumberOfHalves);
            if (rules.CanGameGoToExtraTime)
                createdPhases = createdPhases.Concat(CreatePhases(PhaseType.ExtraTime, rules.NumberOfHalves));
            if (rules.CanUsePenaltyShootOuts)
                createdPhases = createdPhases.Concat(CreatePhases(PhaseType.Shootout, 1));

            AvailablePhases = createdPhases.ToArray();
        }

        public void UpdateTeams(Models.Team teamOne, Models.Team teamTwo) =>
            TeamsDetails = TeamsValue.Of(teamOne, teamTwo);

        public void UpdateTeamPlayers(
            IEnumerable<Models.Player> newTeamOnePlayers,
            IEnumerable<Models.Player> newTeamTwoPlayers)
        {
            // The first Map copies each input into an array, so the later filters work on a fixed
            // snapshot instead of re-enumerating the caller's sequences.
            TeamsPlayers = TeamsValue.Of(newTeamOnePlayers, newTeamTwoPlayers)
                .Map(players => players.ToArray());

            TeamsActivePlayers = TeamsPlayers
                .Map(players => players.Where(p => p.IsActive).ToArray());

            // Starters and bench are both taken from the active players, so an inactive player is
            // in neither. For example, A (active starter), B (active, not a starter) and C
            // (inactive starter) give starters [A] and bench [B].
            TeamsStarters = TeamsActivePlayers
                .Map(players => players.Where(p => p.IsStarter).ToArray());

            TeamsPlayersOnBench = TeamsActivePlayers
                .Map(players => players.Where(p => !p.IsStarter).ToArray());
        }

        public void UpdateOfficials(Models.Official[] officials) =>
            Officials = officials;

        public void UpdateTeamFormations(Models.TeamFormation teamOneFormation, Models.TeamFormation teamTwoFormation) =>
            TeamsFormation = TeamsValue.Of(teamOneFormation, teamTwoFormation);

        /// <summary>
        /// This needs game details to have been applied first. A later game-details event replaces
        /// the whole object, so the attendance survives only if the new details carry it.
        /// </summary>
        public void UpdateAttendance(int attendance) =>
            GameDetails.Attendance = attendance;

        /// <summary>
        /// Numbers phases from 1 to count; a count of zero yields no phases.
        /// </summary>
        private static IEnumerable<Phase> CreatePhases(PhaseType phaseType, int count) =>
            Enumerable.Range(1, count).Select(n => new Phase(n, phaseType));
    }
}
