/*
 * Records an edit to an existing penalty: its new game clock, foul array and user flag, all held
 * by PenaltyInsertedEditedEventBase.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyEditedEvent : PenaltyInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public PenaltyEditedEvent()
        {
        }

        /// <summary>
        /// All three arguments go directly to the base, and no fields are added here.
        /// </summary>
        public PenaltyEditedEvent(TimeSpan gameClock, Foul[] fouls, bool isUserFlagged) : base(gameClock, fouls, isUserFlagged)
        {
        }
    }
}
