/*
 * Records one free-throw attempt in the box score. Apply adds the attempt to the shooter's
 * free-throw totals and to each situational bucket that its flags select. The inherited plus-minus
 * logic credits the point only when the throw is made. The constructor also keeps the fast-break
 * flag and the fouling details, which the base does not take, and IsCausedByOffensiveTechnicalFoul
 * uses those details to choose the extra technical-foul bucket.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal class FreeThrowStatistic : ShotStatistic
{
    /// <summary>
    /// Sets PlayerId and the second-chance and turnover flags again after the base constructor,
    /// then stores the fast-break flag and the foul that led to the throw.
    /// </summary>
    public FreeThrowStatistic(int gameActionId, TeamIdDto teamId, long playerId, GameTime time, bool isMade,
        bool secondChance, bool fromTurnover, bool isFastBreak, ActionSubtypeDto? causedByFoulType, bool? isCausedByOffensiveFoul)
        : base(gameActionId, teamId, playerId, time, isMade, secondChance, fromTurnover)
    {
        PlayerId = playerId;
        IsSecondChancePoints = secondChance;
        IsPointFromTurnover = fromTurnover;
        IsFastBreak = isFastBreak;
        CausedByFoulType = causedByFoulType;
        IsCausedByOffensiveFoul = isCausedByOffensiveFoul;
    }

    public ActionSubtypeDto? CausedByFoulType { get; }

    /// <summary>
    /// IsCausedByOffensiveTechnicalFoul treats a null value as false.
    /// </summary>
    public bool? IsCausedByOffensiveFoul { get; }

    /// <summary>
    /// A free throw always counts as one attempted point. Points is therefore 1 on a make and 0 on
    /// a miss, and a miss leaves plus-minus untouched.
    /// </summary>
    protected override int PointsAttempted
    {
        get { return 1; }
    }

    protected override int Points
    {
        get { return IsMade ? PointsAttempted : 0; }
    }

    /// <summary>
    /// Each attempt, made or missed, goes into every bucket whose flag is set, and only Points
    /// grows on a make, by one. Example: a made fast-break throw after a turnover adds a 1-of-1
    /// attempt to FreeThrows, TurnoverShots, FastBreakShots and FastBreakShotsFromTurnovers.
    /// </summary>
    public override void Apply(Model.BoxScore boxScore)
    {
        boxScore
            .FindEntries(TeamId, PlayerId)
            .ForEach(
                e =>
                {
                    e.FreeThrows.AddAttempt(IsMade, PointsAttempted);
                    if (IsCausedByOffensiveTechnicalFoul())
                    {
                        e.FreeThrowsAfterOffensiveTechnicalFouls.AddAttempt(IsMade, PointsAttempted);
                    }

                    if (IsMade)
                    {
                        e.Points++;
                    }

                    if (IsSecondChancePoints)
                    {
                        e.SecondChanceShots.AddAttempt(IsMade, PointsAttempted);
                    }

                    if (IsPointFromTurnover)
                    {
                        e.TurnoverShots.AddAttempt(IsMade, PointsAttempted);
                    }

                    if (IsFastBreak)
                    {
                        e.FastBreakShots.AddAttempt(IsMade, PointsAttempted);
                    }

                    // A throw with both flags set is counted in FastBreakShots and TurnoverShots
                    // above as well as in this combined bucket.
                    if (IsFastBreak && IsPointFromTurnover)
                    {
                        e.FastBreakShotsFromTurnovers.AddAttempt(IsMade, PointsAttempted);
                    }
                });
    }

    /// <summary>
    /// True only when the foul is marked offensive and its subtype is one of the listed technical,
    /// flagrant, coach or bench technical kinds.
    /// </summary>
    private bool IsCausedByOffensiveTechnicalFoul()
    {
        return IsCausedByOffensiveFoul.GetValueOrDefault() && CausedByFoulType.In(
                ActionSubtypeDto.Technical,
                ActionSubtypeDto.Flagrant1,
                ActionSubtypeDto.Flagrant2,
                ActionSubtypeDto.ClassBTechnical,
                ActionSubtypeDto.AdministrativeTechnical,
                ActionSubtypeDto.CoachTechnical,
                ActionSubtypeDto.ClassACoachTechnical,
                ActionSubtypeDto.ClassBCoachTechnical,
                ActionSubtypeDto.DirectCoachTechnical,
                ActionSubtypeDto.IndirectCoachTechnical,
                ActionSubtypeDto.ClassABenchTechnical,
                ActionSubtypeDto.ClassBBenchTechnical,
                ActionSubtypeDto.DelayInterferingWithBallBenchTechnical,
                ActionSubtypeDto.BenchTechnicalCategory1,
                ActionSubtypeDto.BenchTechnical,
                ActionSubtypeDto.CoachTechnicalCategory1,
                ActionSubtypeDto.ExcessiveTimeoutTechnical,
                ActionSubtypeDto.Flagrant2Technical,
                ActionSubtypeDto.DoubleBenchTechnical,
                ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical,
                ActionSubtypeDto.DoubleCoachTechnical);
    }
}
