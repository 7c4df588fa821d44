/*
 * Holds an action's id and its game time. The second constructor and SetTime build that time from
 * an in-game time model and the game rules, so a subclass or caller can re-time an action after it
 * is created.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    internal class GameAction : IIdentifiable<int>
    {
        public int Id { get; }
        public GameTime Time { get; set; }
        /// <summary>
        /// Derived on each read from Time, so it follows any later SetTime call.
        /// </summary>
        public TimeSpan MatchTime => Time.MatchTime;

        public GameAction(int id, GameTime time)
        {
            Id = id;
            Time = time;
        }
        public GameAction(int id, SharedAggregators.ActionLogs.Models.Common.Time.InGameTimeModel time, GameRulesInfoDto gameRules)
        {
            Id = id;
            SetTime(time, gameRules);
        }

        public void SetTime(SharedAggregators.ActionLogs.Models.Common.Time.InGameTimeModel time, GameRulesInfoDto gameRules)
        {
            Time = new GameTime(time.PeriodTime, gameRules);
        }
    }
}
