/*
 * Adds a LockKey string to FixtureRequest; append, create, finalize, lock, save-data and update
 * requests derive from it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class LockedFixtureRequest : FixtureRequest
    {
        [DataMember]
        public string LockKey { get; set; }
    }
}
