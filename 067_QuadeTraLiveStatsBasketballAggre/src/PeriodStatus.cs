/*
 * Lifecycle state of a period, from Pending (0, the default) through InProgress and Finished to
 * Confirmed, marked for data contract serialisation.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

[DataContract]
public enum PeriodStatus
{
    [EnumMember] Pending = 0,
    [EnumMember] InProgress = 1,
    [EnumMember] Finished = 2,
    [EnumMember] Confirmed = 3,
}
