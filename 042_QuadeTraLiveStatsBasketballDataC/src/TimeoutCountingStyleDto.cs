/*
 * How timeouts are counted: per half, per period or without limit. Half is 0 and the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum TimeoutCountingStyleDto
{
    [EnumMember(Value = "half")] Half,
    [EnumMember(Value = "period")] Period,
    [EnumMember(Value = "unlimited")] Unlimited
}
