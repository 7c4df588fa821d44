/*
 * Fixture-scoped request for fixture data: the inherited FixtureId plus a LambdaName fixed to
 * "GetFixtureData" in the contract.
 */
using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class GetFixtureDataRequest : FixtureRequestBase
    {
        [DataMember]
        public string LambdaName { get; } = "GetFixtureData";
    }
}
