/*
 * Holds one period's play-by-play: the period, both teams' starters as arrays, and a list of game
 * actions that only same-assembly code can append to or flag.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model
{
    public class PeriodPlayByPlay
    {
        /// <summary>
        /// Kept private so callers read it only as an enumerable and cannot add to it directly.
        /// </summary>
        private readonly List<GameAction> _gameActions;

        public Period Period { get; }

        public PlayerModel[] Team1Starters { get; }

        public PlayerModel[] Team2Starters { get; }

        public IEnumerable<GameAction> GameActions => _gameActions;

        public bool IsEndOfPeriodIncluded { get; internal set; }

        public bool IsEndOfMatchPeriod { get; internal set; }

        public PeriodPlayByPlay(
            Period period,
            IEnumerable<PlayerModel> team1Starters,
            IEnumerable<PlayerModel> team2Starters)
        {
            Period = period;
            // A null starters sequence becomes an empty array, so readers never get null.
            Team1Starters = team1Starters?.ToArray() ?? [];
            Team2Starters = team2Starters?.ToArray() ?? [];
            _gameActions = new List<GameAction>();
        }

        /// <summary>
        /// Actions keep insertion order, and duplicates are not rejected.
        /// </summary>
        internal void AddGameAction(GameAction gameAction)
        {
            _gameActions.Add(gameAction);
        }
    }
}
