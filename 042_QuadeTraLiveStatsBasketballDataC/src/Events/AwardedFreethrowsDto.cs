/*
 * Awarded free throws as strings. None through Three have numbers equal to their counts, but
 * OneAndOne is 4, so its number is not a count.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum AwardedFreeThrowsDto
{
    [EnumMember(Value = "none")] None,
    [EnumMember(Value = "one")] One,
    [EnumMember(Value = "two")] Two,
    [EnumMember(Value = "three")] Three,
    [EnumMember(Value = "oneAndOne")] OneAndOne
}
