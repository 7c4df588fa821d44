/*
 * Point value of a field goal, as strings; Two is 0 and Three is 1, so the number is not the
 * points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum ScoringPointsDto
{
    [EnumMember(Value = "two")] Two,
    [EnumMember(Value = "three")] Three
}
