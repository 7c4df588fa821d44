/*
 * Event replacing a timeout's team and type together. TeamId stays nullable as on
 * TimeoutAddedEvent, while TimeoutType is a required value.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Timeout
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TimeoutDetailsSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamId")] public TeamId? TeamId { get; set; }

        [DataMember(Name = "timeoutType")] public TimeoutType TimeoutType { get; set; }

        /// <summary>
        /// Leaves TeamId null and TimeoutType at its default.
        /// </summary>
        public TimeoutDetailsSetEvent()
        {
        }

        public TimeoutDetailsSetEvent(
            TeamId? teamId, 
            TimeoutType timeoutType)
        {
            TeamId = teamId;
            TimeoutType = timeoutType;
        }
    }
}
