/*
 * Data contract for TV feed listener state: the last and current port numbers, whether the
 * listener is listening or reconnecting, and whether a start was attempted. All members are
 * required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
{
    [DataContract]
    public class TvFeedListenerViewModel
    {
        [DataMember(IsRequired = true, Name = "lastPortNumber")]
        public int LastPortNumber { get; set; }

        [DataMember(IsRequired = true, Name = "listening")]
        public bool Listening { get; set; }

        [DataMember(IsRequired = true, Name = "reconnecting")]
        public bool Reconnecting { get; set; }

        [DataMember(IsRequired = true, Name = "currentPortNumber")]
        public int CurrentPortNumber { get; set; }
        /// <summary>
        /// Gets a value indicating whether a start was attempted
        /// </summary>
        [DataMember(IsRequired = true, Name = "startAttempted")]
        public bool StartAttempted { get; set; }
    }
}
