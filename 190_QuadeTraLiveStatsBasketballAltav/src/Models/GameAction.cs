/*
 * Base for timed match events. It holds an integer id and a GameTime built from the event's time
 * info and the game rules, and it exposes the match time so subclasses can be ordered.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    internal class GameAction : IIdentifiable<int>
    {
        public int Id { get; }

        public GameTime Time { get; set; }

        public TimeSpan MatchTime => Time.MatchTime;

        public GameAction(int id, GameActionTimeInfoDto time, GameRulesInfoDto gameRules)
        {
            this.Id = id;
            this.SetTime(time, gameRules);
        }

        /// <summary>
        /// Builds a new GameTime on every call rather than editing the old one, so an action can be
        /// re-timed after construction.
        /// </summary>
        public void SetTime(GameActionTimeInfoDto gameTime, GameRulesInfoDto gameRules)
        {
            this.Time = new GameTime(gameTime, gameRules);
        }
    }
}
