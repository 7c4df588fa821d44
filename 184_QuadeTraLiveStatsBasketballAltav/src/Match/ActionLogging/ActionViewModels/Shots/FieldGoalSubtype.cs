/*
 * Field-goal shot styles with explicit values 0 to 13 that match declaration order, None being 0
 * and thus the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots
{
    [DataContract]
    public enum FieldGoalSubtype
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Dunk = 1,

        [EnumMember]
        Layup = 2,

        [EnumMember]
        Fadeaway = 3,

        [EnumMember]
        Tipin = 4,

        [EnumMember]
        Jumpshot = 5,

        [EnumMember]
        Alleyoop = 6,

        /// <summary>
        /// The jump-shot variants at 7 to 11 are separate members from the plain Jumpshot at 5 and
        /// Fadeaway at 3.
        /// </summary>
        [EnumMember]
        FloatingJumpShot = 7,

        [EnumMember]
        FadeawayJumpShot = 8,

        [EnumMember]
        TurnaroundJumpShot = 9,

        [EnumMember]
        StepBackJumpShot = 10,

        [EnumMember]
        PullUpJumpShot = 11,

        [EnumMember]
        HookShot = 12,

        DrivingLayup = 13
    }
}
