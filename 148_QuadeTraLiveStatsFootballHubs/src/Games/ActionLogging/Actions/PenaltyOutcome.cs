/*
 * Lists the three recorded penalty results: shot off target, shot on target, or goal.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public enum PenaltyOutcome
    {
        [EnumMember]
        ShotOff,

        [EnumMember]
        ShotOn,

        [EnumMember]
        Goal
    }
}
