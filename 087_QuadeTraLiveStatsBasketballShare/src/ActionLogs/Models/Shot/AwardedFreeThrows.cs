/*
 * Free throws awarded. One to Three equal their count, but OneAndOne is code 4, not a count.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public enum AwardedFreeThrows
{
    [EnumMember] None = 0,
    [EnumMember] One = 1,
    [EnumMember] Two = 2,
    [EnumMember] Three = 3,
    [EnumMember] OneAndOne = 4,
}
