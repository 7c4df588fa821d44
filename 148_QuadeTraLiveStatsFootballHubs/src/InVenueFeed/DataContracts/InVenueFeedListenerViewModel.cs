/*
 * Reports the in-venue feed listener state: the port saved in configuration next to the port the
 * listener reports, whether it is listening, and whether a start was tried.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed.DataContracts
{
    [DataContract]
    public class InVenueFeedListenerViewModel
    {
        [DataMember(IsRequired = true, Name = "lastPortNumber")]
        public int LastPortNumber { get; set; }

        [DataMember(IsRequired = true, Name = "isListening")]
        public bool IsListening { get; set; }

        [DataMember(IsRequired = true, Name = "currentPortNumber")]
        public int CurrentPortNumber { get; set; }

        [DataMember(IsRequired = true, Name = "startAttempted")]
        public bool StartAttempted { get; set; }
    }
}
