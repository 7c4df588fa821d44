using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;

[DataContract]
public enum JumpBallSituationReason
{
    /// <summary>
    /// None also lacks EnumMember, so it is not serialized.
    /// </summary>
    None = 0,
    
    [EnumMember]
    HeldBall = 1,
    
    [EnumMember]
    OutOfBoundsLooseBall = 2,

    [EnumMember]
    ContestedRebound = 3,

    [EnumMember]
    BlockTieUp = 4,

    [EnumMember]
    OutOfBoundsRebound = 5,

    /// <summary>
    /// With EnumMember, the data contract serializer can write LodgedBall.
    /// </summary>
    [EnumMember]
    LodgedBall = 6,
}
