/*
 * Records an edit to an existing foul-serve start. It carries only the id, new game clock and user
 * flag held by the shared base, and adds no fields of its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeStartEditedEvent : FoulServeStartInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public FoulServeStartEditedEvent()
        {
        }

        public FoulServeStartEditedEvent(Guid foulServeStartId, TimeSpan gameClock, bool isUserFlagged)
             : base(foulServeStartId, gameClock, isUserFlagged)
        {
        }
    }
}
