/*
 * Result of appending events: the last valid sequence number, plus flags for a wrong start
 * sequence or a gap in the sequence.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response
{
    [DataContract]
    public class AppendEventsResponse
    {
        [DataMember]
        public int LastValidSequenceNo { get; set; }

        [DataMember]
        public bool WrongStartSequence { get; set; }

        [DataMember]
        public bool GapInSequence { get; set; }
    }
}
