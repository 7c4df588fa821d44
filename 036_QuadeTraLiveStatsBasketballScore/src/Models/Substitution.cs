/*
 * A game action that also carries a group id. Id and time go through the base constructor, which
 * derives the time from the game rules.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    internal class Substitution : GameAction
    {
        public Guid GroupId { get; }

        public Substitution(int id, SharedAggregators.ActionLogs.Models.Common.Time.InGameTimeModel time, GameRulesInfoDto gameRules, Guid groupId) : base(id, time, gameRules)
        {
            GroupId = groupId;
        }
    }
}
