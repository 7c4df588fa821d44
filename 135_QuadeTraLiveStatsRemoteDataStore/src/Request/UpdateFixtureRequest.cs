/*
 * Lock-keyed request that carries new fixture metadata as a string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class UpdateFixtureRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public string Metadata { get; set; }
    }
}
