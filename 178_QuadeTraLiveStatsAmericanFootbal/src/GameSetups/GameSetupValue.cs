/*
 * Holds one fixture's setup state, written by the aggregator's event handlers. Initialize puts
 * every field back to its starting value, both on construction and when rebootstrapping starts, so
 * replayed events rebuild the state from a clean start. The derived flags and Duration are
 * computed on each read and are never stored.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.GameSetups
{
    public class GameSetupValue : AggregatedValueBase
    {
        public GameDetails GameDetails { get; set; }

        public Ruleset Ruleset { get; set; }

        public LeagueRuleset LeagueRuleset { get; set; }

        public Official[] Officials { get; set; }

        public TeamDetails TeamOneDetails { get; set; }

        public TeamDetails TeamTwoDetails { get; set; }

        public TeamStaffMember[] TeamOneStaff { get; set; }

        public TeamStaffMember[] TeamTwoStaff { get; set; }

        public Player[] TeamOnePlayers { get; set; }

        public Player[] TeamTwoPlayers { get; set; }

        public PlayerSuggestions TeamOneSuggestedPlayers { get; set; }

        public PlayerSuggestions TeamTwoSuggestedPlayers { get; set; }

        public GameState GameState { get; set; }

        public bool IsGameEndConfirmed { get; set; }

        /// <summary>
        /// True for SetupFinished, Started, Finished or Finalized, and false for Initialized and
        /// any other state.
        /// </summary>
        public bool GameSetupFinished => GameState.In(GameState.SetupFinished, GameState.Started) || GameFinished;

        public bool GameFinished => GameState.In(GameState.Finished, GameState.Finalized);

        public DateTime? GameStartLocalTime { get; set; }

        public DateTime? GameEndLocalTime { get; set; }

        /// <summary>
        /// Null until both times are set. For example, a start of 13:00 and an end of 16:15 give
        /// 3:15.
        /// </summary>
        public TimeSpan? Duration => GameStartLocalTime.HasValue && GameEndLocalTime.HasValue ? GameEndLocalTime.Value - GameStartLocalTime.Value : default(TimeSpan?);

        public GameSetupValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Initialize();
        }

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            // The base class runs first, then every field is reset so replayed events do not mix
            // with the old state.
            Initialize();
        }

        private void Initialize()
        {
            GameDetails = null;
            Ruleset = null;
            LeagueRuleset = null;
            // Collections start empty rather than null, so getters and player lookups can
            // enumerate them before any event has set them.
            Officials = Array.Empty<Official>();
            TeamOneDetails = null;
            TeamTwoDetails = null;
            TeamOneStaff = Array.Empty<TeamStaffMember>();
            TeamTwoStaff = Array.Empty<TeamStaffMember>();
            TeamOnePlayers = Array.Empty<Player>();
            TeamTwoPlayers = Array.Empty<Player>();
            TeamOneSuggestedPlayers = null;
            TeamTwoSuggestedPlayers = null;
            GameState = GameState.Initialized;
            IsGameEndConfirmed = false;
            GameStartLocalTime = null;
            GameEndLocalTime = null;
        }
    }
}
