/*
 * Whether a game finished regularly or early, as strings; Regular is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum FinishStateDto
{
    [EnumMember(Value = "regular")] Regular,
    [EnumMember(Value = "early")] Early,
}
