/*
 * Records each team's chosen penalty shootout takers and goalkeeper in one action. The action
 * belongs to neither team, so Team is null. ContainsPlayer searches the per-team values instead.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Shared;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.PenaltyShootouts
{
    internal class PenaltyShootoutPlayersChange : GameAction,
                                                  IContainsPlayer
    {
        public PenaltyShootoutPlayersChange(int id, TeamsValue<int[]> teamsTakers, TeamsValue<int> teamsGoalkeepers, 
            GameTime gameTime) : base(id, gameTime)
        {
            TeamsTakers = teamsTakers;
            TeamsGoalkeepers = teamsGoalkeepers;
        }

        public TeamsValue<int[]> TeamsTakers { get; set; }

        public TeamsValue<int> TeamsGoalkeepers { get; set; }

        /// <summary>
        /// Null because the action covers both teams. Code that reads Team on a game action must
        /// allow for this.
        /// </summary>
        public override Team Team => null;

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return CreateDeleteEvent<PlayersForPenaltyShootoutChangeDeletedEvent>(fixtureId, deletedTimeUtc);
        }

        public bool ContainsPlayer(TeamId teamId, int playerId)
        {
            // The team's goalkeeper is checked first, then its takers. A missing TeamsValue or
            // taker array makes the result false instead of throwing.
            if (TeamsGoalkeepers?.GetTeamValueOrDefault(teamId) == playerId)
                return true;

            return TeamsTakers?.GetTeamValueOrDefault(teamId)?.Contains(playerId) ?? false;
        }
    }
}
