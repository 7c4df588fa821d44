/*
 * Fixture-scoped request carrying the inherited FixtureId plus a constant LambdaName of
 * "GetEvents" as data members.
 */
using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class GetEventsRequest : FixtureRequestBase
    {
        [DataMember]
        public string LambdaName { get; } = "GetEvents";
    }
}
