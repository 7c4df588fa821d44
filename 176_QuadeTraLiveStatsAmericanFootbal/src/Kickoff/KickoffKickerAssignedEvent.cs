/*
 * Assigns or clears the kickoff kicker by player id; KickerId is nullable, and the parameterless
 * constructor leaves it null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff
{

    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickoffKickerAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "kickerId")]
        public long? KickerId { get; set; }

        public KickoffKickerAssignedEvent()
        {
        }

        public KickoffKickerAssignedEvent(long? kickerId)
        {
            KickerId = kickerId;
        }
    }
}
