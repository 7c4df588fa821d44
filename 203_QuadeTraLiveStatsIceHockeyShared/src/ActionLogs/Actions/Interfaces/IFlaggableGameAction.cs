/*
 * Extends a game action with a list of flags, serialized as "flags", and a method that sets or
 * clears the user flag.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IFlaggableGameAction : IGameAction, IIdentifiable<System.Guid>
    {
        [DataMember(Name = "flags")]
        List<Flag> Flags { get; set; }

        void UpdateUserFlag(bool isFlagged);
    }
}
