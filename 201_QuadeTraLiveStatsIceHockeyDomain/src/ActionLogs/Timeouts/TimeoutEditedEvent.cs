/*
 * Records a full edit of an existing timeout, with type, optional team, user flag and clock all
 * held by the shared base.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class TimeoutEditedEvent : TimeoutInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public TimeoutEditedEvent()
        {
        }

        /// <summary>
        /// The four arguments are forwarded to the base unchanged and in the same order.
        /// </summary>
        public TimeoutEditedEvent(TimeoutType type, TeamId? timeoutTeamId, bool isUserFlagged, TimeSpan gameClock) : base(type, timeoutTeamId, isUserFlagged, gameClock)
        {
        }
    }
}
