/*
 * Error response that also embeds an AppendEventsResponse, carrying the last valid sequence number
 * and the sequencing flags.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
{
    [DataContract]
    public class SequenceErrorResponse : ErrorResponse
    {
        [DataMember]
        public AppendEventsResponse Response { get; set; }
    }
}
