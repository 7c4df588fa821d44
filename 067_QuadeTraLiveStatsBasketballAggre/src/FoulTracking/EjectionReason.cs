/*
 * Lists the reasons a person can be ejected. None is the default value 0, so an unset field reads
 * as no ejection.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public enum EjectionReason
{
    None,
    Disqualified,
    MaxFoulCount,
    UnsportsmanlikeMaxCount,
    TwoPlayerTechnical,
    OneAAndTwoBRule,
    ThreeBRule,
    TwoARule,
    FlagrantTwo,
    TechnicalMaxCount,
    OneTechnicalAndOneUnsportsmanlike,
    Fighting,
    BenchTechnicalMaxCount,
    CoachTechnicalMaxCount,
    TwoBOneCRule,
    PlayerAsCoachDisqualification,
    TechnicalCategory1MaxCount,
    FlagrantMaxCount,
    OneTechnicalCategory1AndOneFlagrant,
    FlagrantAndTechnical,
}
