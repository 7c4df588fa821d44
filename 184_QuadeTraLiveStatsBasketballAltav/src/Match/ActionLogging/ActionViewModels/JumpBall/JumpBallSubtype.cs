/*
 * Jump-ball subtypes: None is 0, then StartPeriod, Won and Lost take 32, 33 and 34, just below the
 * situation reasons' 35.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall
{
    [DataContract]
    public enum JumpBallSubtype
    {
        [EnumMember]
        None,

        [EnumMember]
        StartPeriod = 32,

        [EnumMember]
        Won = 33,

        [EnumMember]
        Lost = 34,
    }
}
