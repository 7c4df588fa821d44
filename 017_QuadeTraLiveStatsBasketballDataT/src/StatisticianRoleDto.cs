/*
 * Defines statistician roles that DataContract serialization writes as the lowercase strings given
 * in EnumMember, not as member names.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum StatisticianRoleDto
    {
        [EnumMember(Value = "operator")]
        Operator,

        [EnumMember(Value = "caller")]
        Caller,
    }
}
