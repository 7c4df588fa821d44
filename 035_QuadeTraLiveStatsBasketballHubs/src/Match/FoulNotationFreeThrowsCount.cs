/*
 * Lists free-throw counts with None and Cancelled ahead of One to Three, so the integer values
 * differ from the counts: Two, for example, is 3.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public enum FoulNotationFreeThrowsCount
{
    [EnumMember(Value = "none")]
    None,

    [EnumMember(Value = "cancelled")]
    Cancelled,

    [EnumMember(Value = "one")]
    One,

    [EnumMember(Value = "two")]
    Two,

    [EnumMember(Value = "three")]
    Three,
}
