/*
 * Response returning fixture data as one string, matching the Data sent by the save request.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response
{
    [DataContract]
    public class GetFixtureDataResponse
    {
        [DataMember]
        public string Data { get; set; }
    }
}
