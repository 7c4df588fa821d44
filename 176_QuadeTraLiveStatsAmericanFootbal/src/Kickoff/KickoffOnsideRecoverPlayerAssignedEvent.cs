/*
 * Assigns or clears the recovering player of an onside kickoff by nullable id; the parameterless
 * constructor leaves it null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickoffOnsideRecoverPlayerAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        public KickoffOnsideRecoverPlayerAssignedEvent()
        {
        }

        /// <summary>
        /// The parameter is named player, but the value lands in PlayerId, sent as "playerId".
        /// </summary>
        public KickoffOnsideRecoverPlayerAssignedEvent(long? player)
        {
            PlayerId = player;
        }
    }
}
