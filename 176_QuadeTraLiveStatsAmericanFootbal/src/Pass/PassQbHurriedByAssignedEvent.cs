/*
 * Records up to two players assigned as hurrying the quarterback on a pass, each by a nullable
 * numeric id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassQbHurriedByAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        /// <summary>
        /// Serialized separately from playerId, and either id may be null independently of the
        /// other.
        /// </summary>
        [DataMember(Name = "secondPlayerId")]
        public long? SecondPlayerId { get; set; }

        public PassQbHurriedByAssignedEvent()
        {
        }

        public PassQbHurriedByAssignedEvent(long? playerId, long? secondPlayerId)
        {
            this.PlayerId = playerId;
            this.SecondPlayerId = secondPlayerId;
        }
    }
}
