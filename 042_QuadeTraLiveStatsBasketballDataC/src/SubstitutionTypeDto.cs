/*
 * Direction of a substitution as strings; In is 0 and Out is 1.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum SubstitutionTypeDto
{
    [EnumMember(Value = "in")] In,
    [EnumMember(Value = "out")] Out
}
