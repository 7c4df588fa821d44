/*
 * Lock-keyed request that creates a fixture, with its metadata passed as one string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class CreateFixtureRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public string Metadata { get; set; }
    }
}
