/*
 * Pass or fail state of a health check, which Json.NET writes as a string through
 * StringEnumConverter. Unspecified comes first, so it is the 0 value that an unset field holds.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    [DataContract]
    [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
    internal enum HealthCheckState
    {
        Unspecified,
        [DataMember(Name = "pass")]
        Pass,
        [DataMember(Name = "fail")]
        Fail
    }
}
