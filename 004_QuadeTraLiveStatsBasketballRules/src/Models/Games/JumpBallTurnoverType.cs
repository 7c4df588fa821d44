/*
 * Two turnover kinds a jump ball can record; BallHandling is 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Games
{
    [DataContract]
    public enum JumpBallTurnoverType
    {
        [EnumMember]
        BallHandling,
        [EnumMember]
        LostBall
    }
}
