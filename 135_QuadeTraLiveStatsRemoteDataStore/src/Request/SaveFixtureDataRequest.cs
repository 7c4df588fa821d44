/*
 * Lock-keyed request that stores fixture data sent as one string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class SaveFixtureDataRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public string Data { get; set; }
    }
}
