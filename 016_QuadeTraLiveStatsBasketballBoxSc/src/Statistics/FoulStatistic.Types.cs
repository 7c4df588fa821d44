/*
 * Sorts the statistic's FoulType into box-score foul groups by looking it up in four fixed subtype
 * arrays, and recomputes each flag on every read. The arrays share no member, so at most one of
 * the four group flags is true for any subtype. IsOtherFoulType then catches a set subtype that no
 * group flag and not IsOffensiveFoul claims.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

/// <summary>
/// The foul kinds a box score counts, read from the foul subtype alone. The groups follow the
/// ruleset's foul groups: coach and bench fouls stand on the team, fights are reported but not counted.
/// </summary>
internal sealed partial class FoulStatistic
{
    /// <summary>
    /// Player technicals only; the coach and bench variants sit in TeamFoulTypes, so
    /// DoubleTechnical is here but DoubleCoachTechnical is not.
    /// </summary>
    private static readonly ActionSubtypeDto[] TechnicalFoulTypes =
    {
        ActionSubtypeDto.Technical,
        ActionSubtypeDto.TechnicalLifting,
        ActionSubtypeDto.ClassATechnical,
        ActionSubtypeDto.ClassBTechnical,
        ActionSubtypeDto.AdministrativeTechnical,
        ActionSubtypeDto.DoubleTechnical,
        ActionSubtypeDto.Flagrant2Technical,
        ActionSubtypeDto.ContactDeadBallTechnical,
        ActionSubtypeDto.PlayerTechnical,
        ActionSubtypeDto.TechnicalCategory1,
        ActionSubtypeDto.TechnicalCategory2,
    };

    /// <summary>
    /// Fouls charged to the team rather than a player, including CoachDisqualifying,
    /// ExcessiveTimeoutTechnical and TooManyPlayersParticipatingTechnical. A CoachTechnical reads
    /// IsTeamFoul true and IsTechnicalFoul false.
    /// </summary>
    private static readonly ActionSubtypeDto[] TeamFoulTypes =
    {
        ActionSubtypeDto.BenchTechnical,
        ActionSubtypeDto.CoachTechnical,
        ActionSubtypeDto.BenchTechnicalCategory1,
        ActionSubtypeDto.CoachTechnicalCategory1,
        ActionSubtypeDto.CoachDisqualifying,
        ActionSubtypeDto.ClassACoachTechnical,
        ActionSubtypeDto.ClassABenchTechnical,
        ActionSubtypeDto.ClassBCoachTechnical,
        ActionSubtypeDto.ClassBBenchTechnical,
        ActionSubtypeDto.DoubleCoachTechnical,
        ActionSubtypeDto.DoubleBenchTechnical,
        ActionSubtypeDto.IndirectCoachTechnical,
        ActionSubtypeDto.DirectCoachTechnical,
        ActionSubtypeDto.DelayHuddlesBenchTechnical,
        ActionSubtypeDto.DelayCourtNotReadyBenchTechnical,
        ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical,
        ActionSubtypeDto.DelayInterferingWithBallBenchTechnical,
        ActionSubtypeDto.FakingBeingFouledBenchTechnical,
        ActionSubtypeDto.ExcessiveTimeoutTechnical,
        ActionSubtypeDto.TooManyPlayersParticipatingTechnical,
    };

    private static readonly ActionSubtypeDto[] NotAggregatedFoulTypes =
    {
        ActionSubtypeDto.Fighting,
        ActionSubtypeDto.FightingActiveInvolvement,
        ActionSubtypeDto.FightingLeavingBenchArea,
    };

    /// <summary>
    /// Ordinary personal fouls, covering shooting, non-shooting, loose-ball, rebounding and
    /// double-team variants. A subtype absent from this array is not counted as personal.
    /// </summary>
    private static readonly ActionSubtypeDto[] PersonalFoulTypes =
    {
        ActionSubtypeDto.Personal,
        ActionSubtypeDto.Shooting,
        ActionSubtypeDto.NonShooting,
        ActionSubtypeDto.LooseBall,
        ActionSubtypeDto.DoublePersonal,
        ActionSubtypeDto.FoulBoxingOut,
        ActionSubtypeDto.FoulDoubleShooting,
        ActionSubtypeDto.FoulReboundingIllegalScreen,
        ActionSubtypeDto.FoulReboundingGuarding,
        ActionSubtypeDto.FoulDoubleTeam,
        ActionSubtypeDto.FoulTeamControl,
    };

    /// <summary>
    /// Each flag asks whether FoulType is in its array. ActionSubtypeDto.None is in none of them,
    /// so a foul with no subtype reads false on all four and on IsOtherFoulType as well.
    /// </summary>
    public bool IsTechnicalFoul => FoulType.In(TechnicalFoulTypes);

    public bool IsTeamFoul => FoulType.In(TeamFoulTypes);

    public bool ShouldNotAggregate => FoulType.In(NotAggregatedFoulTypes);

    public bool IsPersonalFoul => FoulType.In(PersonalFoulTypes);

    /// <summary>
    /// A typed foul of no kind above, such as unsportsmanlike, disqualifying or flagrant.
    /// </summary>
    public bool IsOtherFoulType => FoulType != ActionSubtypeDto.None && !IsTechnicalFoul && !IsOffensiveFoul
                                   && !IsPersonalFoul && !IsTeamFoul && !ShouldNotAggregate;
}
