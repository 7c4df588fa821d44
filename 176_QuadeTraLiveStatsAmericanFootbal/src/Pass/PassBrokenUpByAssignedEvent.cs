/*
 * Records which player is assigned as breaking up a pass, identified by a nullable numeric id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassBrokenUpByAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        public PassBrokenUpByAssignedEvent()
        {
        }

        public PassBrokenUpByAssignedEvent(long? playerId)
        {
            // A null id is accepted and stored unchanged.
            this.PlayerId = playerId;
        }
    }
}
