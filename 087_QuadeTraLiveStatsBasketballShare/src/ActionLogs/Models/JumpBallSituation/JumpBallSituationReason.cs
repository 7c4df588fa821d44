/*
 * Reasons for a jump ball. None is zero, and the other members follow as 1 to 6 in declaration
 * order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;

public enum JumpBallSituationReason
{
    None = 0,
    [EnumMember]
    HeldBall,
    [EnumMember]
    OutOfBoundsLooseBall,
    [EnumMember]
    ContestedRebound,
    [EnumMember]
    BlockTieUp,
    [EnumMember]
    OutOfBoundsRebound,
    LodgedBall,
}
