/*
 * Labels a pre-match test as run against production or test, serialized as "PRODUCTION" or "TEST".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    [DataContract]
    public enum EnvironmentType
    {
        [EnumMember(Value = "PRODUCTION")]
        Production,
        [EnumMember(Value = "TEST")]
        Test
    }
}
