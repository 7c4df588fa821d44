/*
 * Carries the "standings" message as an array of team standings, starting empty.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(StandingsMessageStanding))]
    [MessageType("standings")]
    public class StandingsMessage : MessageBase
    {
        [DataMember(Name = "standings")]
        public StandingsMessageStanding[] Standings { get; set; }

        public StandingsMessage()
        {
            Standings = Array.Empty<StandingsMessageStanding>();
        }

        public StandingsMessage Clone()
        {
            var clone = (StandingsMessage)MemberwiseClone();
            // Each standing is cloned individually and a null array becomes an empty one, so a
            // clone's Standings is never null. Since each standing is a separate object, setting a
            // property on a cloned standing leaves the original untouched.
            clone.Standings = Standings?.Select(s => s.Clone()).ToArray() ?? Array.Empty<StandingsMessageStanding>();
            return clone;
        }
    }
}
