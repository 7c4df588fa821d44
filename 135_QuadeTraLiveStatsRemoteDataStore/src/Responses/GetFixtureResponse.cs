/*
 * Response contract wrapping one FixtureDto, which reports lock state, finalization, event count,
 * metadata and last-update time.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
{
    [DataContract]
    public class GetFixtureResponse
    {
        [DataMember] public FixtureDto Fixture { get; set; }
    }
}
