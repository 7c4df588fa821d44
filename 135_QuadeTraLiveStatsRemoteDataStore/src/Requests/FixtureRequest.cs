/*
 * Adds a FixtureId to DataStoreRequest and is the base of every fixture-scoped request.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class FixtureRequest : DataStoreRequest
    {
        [DataMember] public string FixtureId { get; set; }
    }
}
