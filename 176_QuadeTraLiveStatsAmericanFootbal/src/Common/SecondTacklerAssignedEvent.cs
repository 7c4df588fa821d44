/*
 * Serializable event assigning a second tackler by numeric identifier.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SecondTacklerAssignedEvent : AmericanFootballEvent
    {
        public SecondTacklerAssignedEvent()
        {
        }

        /// <summary>
        /// A null identifier is kept as is, so the event can carry no second tackler at all.
        /// </summary>
        public SecondTacklerAssignedEvent(long? secondTacklerId)
        {
            SecondTacklerId = secondTacklerId;
        }

        [DataMember(Name = "secondTacklerId")]
        public long? SecondTacklerId { get; set; }
    }
}
