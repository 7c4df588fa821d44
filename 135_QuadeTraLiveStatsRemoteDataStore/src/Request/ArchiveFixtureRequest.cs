/*
 * Archive request with an optional Ttl value, where null means none was supplied.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class ArchiveFixtureRequest : RequestBase
    {
        [DataMember]
        public long? Ttl { get; set; }
    }
}
