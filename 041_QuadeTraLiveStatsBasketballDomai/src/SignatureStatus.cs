/*
 * Whether a signature is pending, signed or absent; Pending is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public enum SignatureStatus
{
    [EnumMember] Pending,
    [EnumMember] Signed,
    [EnumMember] Absent
}
