/*
 * Lock-keyed request that finalizes a game and states an event count.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class FinalizeGameRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public int EventCount { get; set; }
    }
}
