/*
 * State of a scoresheet signature, as strings; Pending is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum SignatureStatusDto
{
    [EnumMember(Value = "pending")] Pending,
    [EnumMember(Value = "signed")] Signed,
    [EnumMember(Value = "absent")] Absent,
}
