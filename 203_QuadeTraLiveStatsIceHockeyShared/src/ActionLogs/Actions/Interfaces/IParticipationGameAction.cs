/*
 * Marks game actions that expose the ids of the players taking part in them.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IParticipationGameAction : IGameAction
    {
        IEnumerable<Guid> ParticipatingPlayerIds { get; }
    }
}
