/*
 * Data contract for one fixture event, carrying its FixtureId, an integer SequenceNo, a Data
 * string and a DataHash string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common
{
    [DataContract]
    public class EventDto
    {
        [DataMember] public string FixtureId { get; set; }

        [DataMember] public int SequenceNo { get; set; }

        [DataMember] public string Data { get; set; }

        [DataMember] public string DataHash { get; set; }
    }
}
