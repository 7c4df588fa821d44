/*
 * Locked-fixture request carrying a single Data string for the fixture, along with the inherited
 * lock key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class SaveFixtureDataRequest : LockedFixtureRequest
    {
        [DataMember]
        public string Data { get; set; }
    }
}
