/*
 * Asks for a slice of a fixture's events by Limit and Offset; both are short, so each is capped at
 * 32767.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class GetEventsBatchRequest : FixtureRequest
    {
        [DataMember] public short Limit { get; set; }

        [DataMember] public short Offset { get; set; }
    }
}
