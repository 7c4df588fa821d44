/*
 * Gender values serialized as strings; Unspecified is 0 and so the default when none is set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum GenderDto
{
    [EnumMember(Value = "unspecified")] Unspecified,
    [EnumMember(Value = "male")] Male,
    [EnumMember(Value = "female")] Female
}
