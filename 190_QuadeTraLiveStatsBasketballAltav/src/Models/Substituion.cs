/*
 * Extends a timed game action with a Guid group id that is fixed at construction, alongside the
 * base id and game time.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    internal class Substituion : GameAction
    {
        public Guid GroupId { get; }

        public Substituion(
            int id,
            GameActionTimeInfoDto time,
            GameRulesInfoDto gameRules,
            Guid groupId)
            : base(id, time, gameRules)
        {
            this.GroupId = groupId;
        }
    }
}
