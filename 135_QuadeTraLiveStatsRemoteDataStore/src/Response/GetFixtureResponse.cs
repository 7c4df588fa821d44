/*
 * Response wrapping a single fixture as a FixtureDto.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response
{
    [DataContract]
    public class GetFixtureResponse
    {
        [DataMember]
        public FixtureDto Fixture { get; set; }
    }
}
