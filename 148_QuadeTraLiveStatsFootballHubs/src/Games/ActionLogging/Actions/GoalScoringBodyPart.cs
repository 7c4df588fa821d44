/*
 * Lists the body part a goal was scored with; Other covers anything besides either foot or the
 * head.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public enum GoalScoringBodyPart
    {
        [EnumMember]
        RightFoot,

        [EnumMember]
        LeftFoot,

        [EnumMember]
        Head,

        [EnumMember]
        Other
    }
}
