/*
 * Represents an edit of a foul serve end. The id, new game clock and user flag go straight to the
 * shared base, which adds no period or position.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeEndEditedEvent : FoulServeEndInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public FoulServeEndEditedEvent()
        {
        }

        public FoulServeEndEditedEvent(Guid foulServeEndId, TimeSpan gameClock, bool isUserFlagged)
            : base(foulServeEndId, gameClock, isUserFlagged) { }
    }
}
