/*
 * Sets the yard line of an onside kickoff recovery, as one YardLine value under the wire name
 * "yardLine".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickoffOnsideRecoverYardLineSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "yardLine")]
        public YardLine YardLine { get; set; }

        public KickoffOnsideRecoverYardLineSetEvent()
        {
            // Given a fresh YardLine so the property does not start null.
            YardLine = new YardLine();
        }

        public KickoffOnsideRecoverYardLineSetEvent(YardLine yardLine)
        {
            YardLine = yardLine;
        }
    }
}
