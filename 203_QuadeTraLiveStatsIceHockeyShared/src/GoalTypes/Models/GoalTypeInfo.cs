/*
 * Holds one scoring action's id, type, scorer, team and assigned goal types, with value equality
 * over all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models
{
    public class GoalTypeInfo : Equatable
    {
        public GoalTypeInfo(Guid id, ActionType type, Guid? scoringPlayerId, TeamId teamId)
        {
            ActionId = id;
            Type = type;
            ScoringPlayerId = scoringPlayerId;
            TeamId = teamId;
            GoalTypes = new List<GoalType>();
        }

        public Guid ActionId { get; }
        public ActionType Type { get; }
        /// <summary>
        /// Settable and mutable, because winning or tying types are appended after the list is
        /// first built.
        /// </summary>
        public List<GoalType> GoalTypes { get; set; }
        public Guid? ScoringPlayerId { get; }
        public TeamId TeamId { get; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return ActionId;
            yield return Type;
            yield return ScoringPlayerId;
            yield return TeamId;
            // Sorting the types first keeps the order in which they were added from affecting
            // equality.
            foreach (var goalType in GoalTypes.OrderBy(x => x)) yield return goalType;
        }
    }
}
