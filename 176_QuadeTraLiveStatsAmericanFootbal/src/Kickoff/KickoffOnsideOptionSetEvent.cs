/*
 * Sets whether a kickoff is onside, as one bool under "isOnside"; the parameterless constructor
 * leaves it false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff
{

    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickoffOnsideOptionSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "isOnside")]
        public bool IsOnside { get; set; }

        public KickoffOnsideOptionSetEvent()
        {
        }

        public KickoffOnsideOptionSetEvent(bool isOnside)
        {
            IsOnside = isOnside;
        }
    }
}
