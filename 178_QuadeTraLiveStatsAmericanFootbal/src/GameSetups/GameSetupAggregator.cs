/*
 * Keeps a read model of each fixture's setup, built from game setup events that arrive through the
 * base aggregator's event stream. It serves that model to readers as both the game setup service
 * and the league ruleset service. The constructor registers one handler per event type. Each
 * handler fetches or creates the fixture's GameSetupValue and overwrites the fields the event
 * carries, and some raise a change event afterwards. Getters create a blank value for an unknown
 * fixture, so they return its starting defaults (empty arrays, null details) instead of failing.
 * League ruleset lookups fall back to the injected ruleset until an event supplies one for the
 * fixture.
 */
using System;
using System.Linq;
using AutoMapper;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.GameSetups
{
    [ExcludeFromCodeCoverage]
    public class GameSetupAggregator : ReadModelAggregatorBase<GameSetupValue>, IGameSetupService, ILeagueRulesetService
    {
        /// <summary>
        /// Default league ruleset, returned for any fixture whose value has no LeagueRuleset of its
        /// own.
        /// </summary>
        private readonly ILeagueRuleset _leagueRuleset;
        private readonly IMapper _mapper;

        /// <summary>
        /// Raised only when a RulesetUpdatedEvent carries a league ruleset, after the value has
        /// been updated.
        /// </summary>
        public event EventHandler<EventArgsBase> LeagueRulesetUpdated;
        /// <summary>
        /// This event, TeamPlayersUpdated and OfficialsUpdated carry only the fixture id. Staff,
        /// suggested players, attendance, game details and game state changes raise no event.
        /// </summary>
        public event EventHandler<GameSetupUpdatedEventArgs> TeamDetailsUpdated;
        public event EventHandler<GameSetupUpdatedEventArgs> TeamPlayersUpdated;
        public event EventHandler<GameSetupUpdatedEventArgs> OfficialsUpdated;

        public GameSetupAggregator(IEventStreamSubscriber eventStreamSubscriber, ILeagueRuleset leagueRuleset, IMapper mapper) : base(eventStreamSubscriber)
        {
            _leagueRuleset = leagueRuleset;
            _mapper = mapper;
            
            // Each registration routes one event type to the HandleEvent overload that takes it.
            Dispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<OfficialsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<TeamStaffUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<SuggestedPlayersSetEvent>(this, HandleEvent);
            Dispatcher.Register<GameSetupFinishedEvent>(this, HandleEvent);
            Dispatcher.Register<GameStartedEvent>(this, HandleEvent);
            Dispatcher.Register<GameFinishedEvent>(this, HandleEvent);
            Dispatcher.Register<GameFinalizedEvent>(this, HandleEvent);
            Dispatcher.Register<GameEndConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<AttendanceUpdatedEvent>(this, HandleEvent);
        }

        public GameSetupValue GetGameSetupValue(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId);
        }

        public GameDetails GetGameDetails(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GameDetails;
        }

        public Ruleset GetRuleset(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).Ruleset;
        }

        public Official[] GetOfficials(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).Officials;
        }

        public TeamDetails GetTeamDetails(string fixtureId, TeamId teamId)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            // Any team id other than TeamOne returns team two's data. The same choice is made by
            // the staff, players and suggested players getters below.
            return teamId == TeamId.TeamOne ? gameSetupValue.TeamOneDetails : gameSetupValue.TeamTwoDetails;
        }

        public TeamStaffMember[] GetTeamStaff(string fixtureId, TeamId teamId)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            return teamId == TeamId.TeamOne ? gameSetupValue.TeamOneStaff : gameSetupValue.TeamTwoStaff;
        }

        public Player[] GetTeamPlayers(string fixtureId, TeamId teamId)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            return teamId == TeamId.TeamOne ? gameSetupValue.TeamOnePlayers : gameSetupValue.TeamTwoPlayers;
        }

        public PlayerSuggestions GetTeamSuggestedPlayers(string fixtureId, TeamId teamId)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            return teamId == TeamId.TeamOne ? gameSetupValue.TeamOneSuggestedPlayers : gameSetupValue.TeamTwoSuggestedPlayers;
        }

        public bool TryGetPlayer(string fixtureId, long playerId, out Player player)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            // Team one is searched before team two and the first matching id wins. When none
            // matches, player is null and the method returns false.
            player = gameSetupValue.TeamOnePlayers.Concat(gameSetupValue.TeamTwoPlayers).FirstOrDefault(x => x.Id == playerId);
            return player != null;
        }

        public bool IsGameSetupFinished(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GameSetupFinished;
        }

        public bool IsGameFinished(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GameFinished;
        }

        public DateTime? GetGameStartLocalTime(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GameStartLocalTime;
        }

        public DateTime? GetGameEndLocalTime(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GameEndLocalTime;
        }

        public ILeagueRuleset GetLeagueRuleset(string fixtureId)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(fixtureId);
            // A league ruleset mapped from a RulesetUpdatedEvent for this fixture takes precedence
            // over the default.
            return gameSetupValue.LeagueRuleset ?? _leagueRuleset;
        }

        public ILeagueRuleset GetLeagueRuleset()
        {
            // Ignores fixtures and always returns the ruleset given to the constructor.
            return _leagueRuleset;
        }

        private void HandleEvent(GameDetailsUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            gameSetupValue.GameDetails = @event.GameDetails;
        }

        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Ruleset is replaced even when the event has no league ruleset. In that case the
            // earlier mapped league ruleset stays and no event fires.
            gameSetupValue.Ruleset = @event.Ruleset;
            if (@event.LeagueRuleset == null)
            {
                return;
            }

            // AutoMapper converts the event's ruleset into a LeagueRuleset stored on this
            // fixture's value.
            gameSetupValue.LeagueRuleset = _mapper.Map<LeagueRuleset>(@event.LeagueRuleset);
            LeagueRulesetUpdated?.Invoke(this, new EventArgsBase(@event));
        }

        private void HandleEvent(OfficialsUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            gameSetupValue.Officials = @event.Officials;
            OfficialsUpdated?.Invoke(this, new GameSetupUpdatedEventArgs(@event.FixtureId));
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            gameSetupValue.TeamOneDetails = @event.TeamOneDetails;
            gameSetupValue.TeamTwoDetails = @event.TeamTwoDetails;
            TeamDetailsUpdated?.Invoke(this, new GameSetupUpdatedEventArgs(@event.FixtureId));
        }

        private void HandleEvent(TeamStaffUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            gameSetupValue.TeamOneStaff = @event.TeamOneStaff;
            gameSetupValue.TeamTwoStaff = @event.TeamTwoStaff;
        }

        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            gameSetupValue.TeamOnePlayers = @event.TeamOnePlayers;
            gameSetupValue.TeamTwoPlayers = @event.TeamTwoPlayers;
            TeamPlayersUpdated?.Invoke(this, new GameSetupUpdatedEventArgs(@event.FixtureId));
        }

        private void HandleEvent(SuggestedPlayersSetEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Suggestions for any other team id are dropped.
            if (@event.TeamId == TeamId.TeamOne)
            {
                gameSetupValue.TeamOneSuggestedPlayers = @event.PlayerSuggestions;
            }
            else if (@event.TeamId == TeamId.TeamTwo)
            {
                gameSetupValue.TeamTwoSuggestedPlayers = @event.PlayerSuggestions;
            }
        }

        private void HandleEvent(AttendanceUpdatedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Writes into the existing GameDetails, which starts null. This relies on a
            // GameDetailsUpdatedEvent having arrived first.
            gameSetupValue.GameDetails.Attendance = @event.Attendance;
        }

        private void HandleEvent(GameSetupFinishedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Compares by the enum's numeric order, so a fixture already at or past SetupFinished
            // keeps its state when this event comes late.
            if (gameSetupValue.GameState >= GameState.SetupFinished)
            {
                return;
            }

            gameSetupValue.GameState = GameState.SetupFinished;
        }

        private void HandleEvent(GameStartedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Unlike setup finished, Started is set unconditionally. Local time is the UTC event
            // time plus the fixture's offset, read from GameDetails. For example, 18:00 UTC with a
            // −05:00 offset gives 13:00.
            gameSetupValue.GameState = GameState.Started;
            gameSetupValue.GameStartLocalTime = @event.UtcEventTime + gameSetupValue.GameDetails.TimeZoneOffsetFromUtc;
        }

        private void HandleEvent(GameFinishedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            gameSetupValue.GameState = GameState.Finished;
            // The end time is computed the same way. Together with the start time it feeds
            // GameSetupValue.Duration.
            gameSetupValue.GameEndLocalTime = @event.UtcEventTime + gameSetupValue.GameDetails.TimeZoneOffsetFromUtc;
        }

        private void HandleEvent(GameEndConfirmedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Sets only the confirmation flag; GameState is not changed.
            gameSetupValue.IsGameEndConfirmed = true;
        }

        private void HandleEvent(GameFinalizedEvent @event)
        {
            var gameSetupValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Sets Finalized whatever the current state, with no ordering check.
            gameSetupValue.GameState = GameState.Finalized;
        }

        protected override GameSetupValue CreateAggregatedValue(string fixtureId)
        {
            // A new value starts in its initial state, with empty arrays, null details and
            // GameState.Initialized.
            return new GameSetupValue(fixtureId);
        }

        /// <summary>
        /// Nothing is recomputed after a fixture is rebuilt, so the event handlers alone restore
        /// the value's state.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GameSetupValue aggregatedValue)
        {
        }
    }
}
