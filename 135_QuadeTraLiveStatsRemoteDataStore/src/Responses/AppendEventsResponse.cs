/*
 * Result contract for an append, reporting an integer LastValidSequenceNo and the
 * WrongStartSequence and GapInSequence flags; SequenceErrorResponse embeds this type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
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
