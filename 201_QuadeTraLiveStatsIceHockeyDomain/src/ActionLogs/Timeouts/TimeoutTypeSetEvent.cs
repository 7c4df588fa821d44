/*
 * Records a change to a timeout's type together with the team it belongs to, which may be null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class TimeoutTypeSetEvent : IceHockeyEvent
    {
        /// <summary>
        /// Serialized under the name "type" rather than "timeoutType" as in the other timeout
        /// events, so consumers must read the member by this name.
        /// </summary>
        [DataMember(Name = "type")]
        public TimeoutType Type { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        [ExcludeFromCodeCoverage]
        public TimeoutTypeSetEvent()
        {
        }

        public TimeoutTypeSetEvent(TimeoutType type, TeamId? teamId)
        {
            Type = type;
            TeamId = teamId;
        }
    }
}
