/*
 * Schedule message listing the scheduled matches, with an empty array by default.
 */
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(ScheduleMessageMatch))]
    [MessageType("schedule")]
    public class ScheduleMessage : MessageBase
    {
        [DataMember(Name = "matches")]
        public ScheduleMessageMatch[] ScheduledMatches { get; set; }

        public ScheduleMessage()
        {
            ScheduledMatches = new ScheduleMessageMatch[0];
        }

        /// <summary>
        /// Each match is replaced by the result of its own Clone through Select, giving the copy a
        /// new array. A null array becomes an empty one instead of staying null.
        /// </summary>
        public ScheduleMessage Clone()
        {
            var msg = (ScheduleMessage)MemberwiseClone();

            msg.ScheduledMatches = ScheduledMatches?.Select(c => c.Clone()).ToArray() ?? new ScheduleMessageMatch[0];
            return msg;
        }
    }
}
