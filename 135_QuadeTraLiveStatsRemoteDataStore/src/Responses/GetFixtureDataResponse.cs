/*
 * Response contract holding a single Data string, the same shape as SaveFixtureDataRequest's Data
 * field.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
{
    [DataContract]
    public class GetFixtureDataResponse
    {
        [DataMember] public string Data { get; set; }
    }
}
