/*
 * Enumerates ejection reasons with camel-case wire strings. None comes first, so it is the value 0
 * and the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public enum EjectionType
{
    [EnumMember(Value = "none")]
    None,

    [EnumMember(Value = "disqualified")]
    Disqualified,

    [EnumMember(Value = "maxFoulCount")]
    MaxFoulCount,

    [EnumMember(Value = "unsportsmanlikeMaxCount")]
    UnsportsmanlikeMaxCount,

    [EnumMember(Value = "twoPlayerTechnical")]
    TwoPlayerTechnical,

    /// <summary>
    /// Rule-style members such as OneAAndTwoBRule, ThreeBRule, TwoARule and TwoBOneCRule keep their
    /// names as given. Their wire strings are the same names in camel case.
    /// </summary>
    [EnumMember(Value = "oneAAndTwoBRule")]
    OneAAndTwoBRule,

    [EnumMember(Value = "threeBRule")]
    ThreeBRule,

    [EnumMember(Value = "twoARule")]
    TwoARule,

    [EnumMember(Value = "flagrantTwo")]
    FlagrantTwo,

    [EnumMember(Value = "technicalMaxCount")]
    TechnicalMaxCount,

    [EnumMember(Value = "oneTechnicalAndOneUnsportsmanlike")]
    OneTechnicalAndOneUnsportsmanlike,

    [EnumMember(Value = "fighting")]
    Fighting,

    [EnumMember(Value = "benchTechnicalMaxCount")]
    BenchTechnicalMaxCount,

    [EnumMember(Value = "coachTechnicalMaxCount")]
    CoachTechnicalMaxCount,

    /// <summary>
    /// The wire string for TwoBOneCRule, "twoBOneCRule", follows the same camel-case pattern as the
    /// member name, so comparisons against it are exact-match on that text.
    /// </summary>
    [EnumMember(Value = "twoBOneCRule")]
    TwoBOneCRule,

    [EnumMember(Value = "playerAsCoachDisqualification")]
    PlayerAsCoachDisqualification,

    [EnumMember(Value = "technicalCategory1MaxCount")]
    TechnicalCategory1MaxCount,

    [EnumMember(Value = "flagrantMaxCount")]
    FlagrantMaxCount,

    [EnumMember(Value = "oneTechnicalCategory1AndOneFlagrant")]
    OneTechnicalCategory1AndOneFlagrant,

    /// <summary>
    /// FlagrantAndTechnical is last, with the integer value 19. New reasons appended after it leave
    /// all earlier values unchanged.
    /// </summary>
    [EnumMember(Value = "flagrantAndTechnical")]
    FlagrantAndTechnical,
}
