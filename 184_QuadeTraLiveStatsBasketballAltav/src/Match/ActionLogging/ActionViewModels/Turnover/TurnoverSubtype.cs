/*
 * Turnover subtype codes: None is 0, named turnovers run 7 to 21 with 16 unused, and Other sits
 * apart at 46.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover
{
    [DataContract]
    public enum TurnoverSubtype
    {
        [EnumMember]
        None,

        [EnumMember]
        OffensiveGoalTending = 7,

        [EnumMember]
        BallHandling = 8,

        [EnumMember]
        BadPass = 9,

        [EnumMember]
        OverAndBack = 10,

        [EnumMember]
        BackCourt = 11,

        [EnumMember]
        DoubleDribble = 12,

        [EnumMember]
        OutofBounds = 13,

        [EnumMember]
        Travel = 14,

        [EnumMember]
        ShotClock = 15,

        /// <summary>
        /// Offensive is 17, the same number as FoulSubtype.Offensive.
        /// </summary>
        [EnumMember]
        Offensive = 17,
        
        [EnumMember]
        Sec3 = 18,
        
        [EnumMember]
        Sec5 = 19,
        
        [EnumMember]
        Sec8 = 20,
        
        [EnumMember]
        Sec24 = 21,

        /// <summary>
        /// Other lies outside the 7 to 21 span, so a range check on that span excludes it.
        /// </summary>
        [EnumMember]
        Other = 46
    }
}
