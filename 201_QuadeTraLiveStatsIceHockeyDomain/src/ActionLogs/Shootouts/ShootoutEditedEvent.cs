/*
 * Represents an edit of a shootout. Clock, type, rounds array and user flag pass to the shared
 * base, which also marks the shootout and its score as confirmed. No period or position is
 * carried.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Shootouts;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutEditedEvent : ShootoutInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public ShootoutEditedEvent()
        {
        }

        public ShootoutEditedEvent(
            TimeSpan gameClock,
            ShootoutType shootoutType,
            ShootoutRound[] shootoutRounds,
            bool isUserFlagged)
            : base(gameClock,
                shootoutType,
                shootoutRounds,
                isUserFlagged) { }
    }
}
