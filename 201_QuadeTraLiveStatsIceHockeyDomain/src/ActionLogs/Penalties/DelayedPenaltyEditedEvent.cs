/*
 * Represents an edit of a delayed penalty. It adds nothing to the shared base: the game clock,
 * team and user flag pass straight through, and no period or position is carried.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class DelayedPenaltyEditedEvent : DelayedPenaltyInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public DelayedPenaltyEditedEvent()
        {
        }

        public DelayedPenaltyEditedEvent(
            TimeSpan gameClock,
            TeamId teamId,
            bool isUserFlagged)
            : base(gameClock,
                teamId,
                isUserFlagged) { }
    }
}
