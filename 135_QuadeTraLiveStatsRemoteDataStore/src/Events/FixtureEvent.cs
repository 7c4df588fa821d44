/*
 * Data contract naming a fixture by FixtureId together with an ApplicationKey; unlike the request
 * types, it does not derive from DataStoreRequest.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Events
{
    [DataContract]
    public class FixtureEvent
    {
        [DataMember]
        public string ApplicationKey { get; set; }

        [DataMember]
        public string FixtureId { get; set; }
    }
}
