/*
 * Serializable signature status, written as the lowercase strings "pending", "signed" or "absent".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Signatures.Models;

[DataContract]
public enum SignatureStatus
{
    [EnumMember(Value = "pending")]
    Pending,
    [EnumMember(Value = "signed")]
    Signed,
    [EnumMember(Value = "absent")]
    Absent
}
