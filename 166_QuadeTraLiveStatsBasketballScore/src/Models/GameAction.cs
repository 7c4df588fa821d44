/*
 * Base game action holding an integer id and a game time, from which the match time is read. The
 * time can be given directly or built from a time DTO and the game rules, and SetTime later
 * replaces it in the same way.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    internal class GameAction : IIdentifiable<int>
    {
        public int Id { get; }
        public GameTime Time { get; set; }
        public TimeSpan MatchTime => Time.MatchTime;

        public GameAction(int id, GameTime time)
        {
            Id = id;
            Time = time;
        }

        public GameAction(int id, GameActionTimeInfoDto time, GameRulesInfoDto gameRules)
        {
            Id = id;
            SetTime(time, gameRules);
        }

        public void SetTime(GameActionTimeInfoDto gameTime, GameRulesInfoDto gameRules)
        {
            Time = new GameTime(gameTime, gameRules);
        }
    }
}
