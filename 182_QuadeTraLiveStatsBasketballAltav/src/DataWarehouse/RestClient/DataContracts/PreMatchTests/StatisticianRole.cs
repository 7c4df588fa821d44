/*
 * Role a statistician holds in pre-match tests, sent as "OPERATOR", "CALLER" or "SPOTTER".
 * Operator is the 0 default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    [DataContract]
    public enum StatisticianRole
    {
        [EnumMember(Value = "OPERATOR")]
        Operator,
        [EnumMember(Value = "CALLER")]
        Caller,
        [EnumMember(Value = "SPOTTER")]
        Spotter
    }
}
