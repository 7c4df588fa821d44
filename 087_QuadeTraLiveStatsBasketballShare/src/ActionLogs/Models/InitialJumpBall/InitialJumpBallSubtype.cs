/*
 * Won and Lost have fixed codes 36 and 37, so the default value of zero matches neither member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;

[DataContract]
public enum InitialJumpBallSubtype
{
    [EnumMember]
    Won = 36,
    [EnumMember]
    Lost = 37,
}
