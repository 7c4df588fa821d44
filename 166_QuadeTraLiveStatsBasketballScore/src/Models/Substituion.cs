/*
 * A game action built from a time DTO and the game rules that also carries a Guid group id, fixed
 * at construction.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    internal class Substituion: GameAction
    {
        public Guid GroupId { get; }

        public Substituion(int id, GameActionTimeInfoDto time, GameRulesInfoDto gameRules, Guid groupId)
            : base(id, time, gameRules)
        {
            GroupId = groupId;
        }
    }
}
