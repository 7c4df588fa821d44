/*
 * Why a player or coach was removed from a game, as a data-contract enum serialized by member
 * name. Numbers are implicit in declaration order, from None at 0 to FlagrantAndTechnical at 19,
 * so stored numeric values stay valid only if new members go after the last one.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    [DataContract]
    public enum EjectionReason
    {
        /// <summary>
        /// None, value 0, is what an unset reason holds.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Because the player/coach was ejected due to a direct order from an official
        /// </summary>
        [EnumMember]
        Disqualified,
        [EnumMember]
        MaxFoulCount,
        [EnumMember]
        UnsportsmanlikeMaxCount,
        [EnumMember]
        TwoPlayerTechnical,
        [EnumMember]
        OneAAndTwoBRule,
        [EnumMember]
        ThreeBRule,
        [EnumMember]
        TwoARule,
        [EnumMember]
        FlagrantTwo,
        [EnumMember]
        TechnicalMaxCount,
        [EnumMember]
        OneTechnicalAndOneUnsportsmanlike,
        [EnumMember]
        Fighting,
        [EnumMember]
        BenchTechnicalMaxCount,
        [EnumMember]
        CoachTechnicalMaxCount,
        [EnumMember]
        TwoBOneCRule,
        [EnumMember]
        PlayerAsCoachDisqualification,
        [EnumMember]
        TechnicalCategory1MaxCount,
        [EnumMember]
        FlagrantMaxCount,
        [EnumMember]
        OneTechnicalCategory1AndOneFlagrant,
        [EnumMember]
        FlagrantAndTechnical
    }
}
