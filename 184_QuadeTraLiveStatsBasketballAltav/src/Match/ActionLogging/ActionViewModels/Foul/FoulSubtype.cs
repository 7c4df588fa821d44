/*
 * Foul subtype codes with explicit numbers: None is 0, Offensive is 17, and Shooting through
 * CoachDisqualifying run 22 to 31 without gaps.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul
{
    [DataContract]
    public enum FoulSubtype
    {
        /// <summary>
        /// None is 0, so an unset FoulSubtype field reads as None.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 17 is also the value of TurnoverSubtype.Offensive, so casting one to the other maps
        /// these two members together.
        /// </summary>
        [EnumMember]
        Offensive = 17,

        [EnumMember]
        Shooting = 22,

        [EnumMember]
        NonShooting = 23,

        [EnumMember]
        Technical = 24,

        [EnumMember]
        Unsportsmanlike = 25,

        [EnumMember]
        UnsportsmanlikeShooting = 26,

        [EnumMember]
        Disqualifying = 27,

        [EnumMember]
        DisqualifyingShooting = 28,

        [EnumMember]
        BenchTechnical = 29,

        [EnumMember]
        CoachTechnical = 30,
        
        [EnumMember]
        CoachDisqualifying = 31,
    }
}
