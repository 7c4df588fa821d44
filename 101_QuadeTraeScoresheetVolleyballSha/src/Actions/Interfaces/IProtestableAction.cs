/*
 * Exposes an action's protest state: a protest id plus protested and disabled flags.
 */
using System;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IProtestableAction : IGameAction
    {
        Guid ProtestId { get; set; }

        bool IsProtested { get; set; }

        bool IsDisabled { get; set; }
    }
}
