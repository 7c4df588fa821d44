/*
 * Whether a score is reliable, as strings; Reliable is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum ScoreStatusDto
{
    [EnumMember(Value = "reliable")] Reliable,
    [EnumMember(Value = "unreliable")] Unreliable
}
