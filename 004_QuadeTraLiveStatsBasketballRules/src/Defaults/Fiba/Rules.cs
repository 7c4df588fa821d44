/*
 * Supplies the default values of one basketball ruleset: period and break timings, foul limits,
 * timeout allowances, head coach challenge settings, named groups of foul subtypes, scoresheet
 * notations, disqualification conditions and team staff limits. Each member is an
 * expression-bodied getter or a method, so every read builds a new Rule, array or dictionary, and
 * a caller that changes what it got does not affect the next read. The scoresheet notations and
 * the disqualification conditions are assembled through fluent builders in private factory
 * methods, and their results are passed to Rule<T>.Default. The class holds no fields, so reads
 * may happen in any order.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Rulesets.Builders;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

/// <summary>
/// Static and without fields, so it has no state to initialise and no call order to respect.
/// </summary>
internal static class Rules
{
    #region TimingRules

    /// <summary>
    /// With the regulation period length below, four periods give 4 × 600 = 2400 seconds of
    /// regulation play.
    /// </summary>
    internal static Rule<int> NumberOfPeriods => new()
    {
        Value = 4
    };

    /// <summary>
    /// Written as minutes times sixty: 10 × 60 = 600 seconds per regulation period.
    /// </summary>
    internal static Rule<int> PeriodLengthInSeconds => new()
    {
        Value = 10 * 60
    };

    /// <summary>
    /// 5 × 60 = 300 seconds for each overtime period.
    /// </summary>
    internal static Rule<int> OverTimePeriodLengthInSeconds => new()
    {
        Value = 5 * 60
    };

    internal static Rule<int> ShotClockLengthInSeconds => new()
    {
        Value = 24
    };

    /// <summary>
    /// The half-time break and the break between other periods both come to 2 × 60 = 120 seconds
    /// here.
    /// </summary>
    internal static Rule<int> BreakHalfLengthInSeconds => new()
    {
        Value = 2 * 60
    };

    internal static Rule<int> BreakPeriodLengthInSeconds => new()
    {
        Value = 2 * 60
    };

    #endregion

    #region FoulRules

    /// <summary>
    /// Fouls a player may collect in one game under this ruleset.
    /// </summary>
    internal static Rule<int> FoulsPerPlayerPerGame => new()
    {
        Value = 5
    };

    internal static Rule<int> CoachEjectionLimit => new()
    {
        Value = 3
    };

    /// <summary>
    /// Team fouls allowed in a period before the bonus applies under this ruleset.
    /// </summary>
    internal static Rule<int> FoulsPerTeamBeforeBonus => new()
    {
        Value = 4
    };

    internal static Rule<int> FoulsTechnical => new()
    {
        Value = 2
    };

    /// <summary>
    /// Zero here goes together with the one-and-one flag below being false.
    /// </summary>
    internal static Rule<int> NumberOfTeamFoulsBeforeOneAndOne => new()
    {
        Value = 0
    };

    internal static Rule<bool> IsOneAndOneFreeThrowsEnabled => new()
    {
        Value = false
    };

    #endregion

    #region TimeoutRules

    /// <summary>
    /// The four per-period maxima are all 2, while the counting style below is set to halves.
    /// </summary>
    internal static Rule<int> MaxTimeoutsInPeriod1 => new()
    {
        Value = 2
    };

    internal static Rule<int> MaxTimeoutsInPeriod2 => new()
    {
        Value = 2
    };

    internal static Rule<int> MaxTimeoutsInPeriod3 => new()
    {
        Value = 2
    };

    internal static Rule<int> MaxTimeoutsInPeriod4 => new()
    {
        Value = 2
    };

    /// <summary>
    /// Per-half maxima: 2 in the first half and 3 in the second, so 5 across regulation when
    /// counting by half.
    /// </summary>
    internal static Rule<int> MaxTimeoutsInHalf1 => new()
    {
        Value = 2
    };

    internal static Rule<int> MaxTimeoutsInHalf2 => new()
    {
        Value = 3
    };

    internal static Rule<int> MaxTimeoutsInOvertime => new()
    {
        Value = 1
    };

    /// <summary>
    /// Qualified with Models.Actions because the property has the same name as the enum type it
    /// returns.
    /// </summary>
    internal static Rule<TimeoutCountingStyle> TimeoutCountingStyle => new()
    {
        Value = Models.Actions.TimeoutCountingStyle.Half
    };

    /// <summary>
    /// A new array on every read, so a caller may sort or change it without affecting other
    /// callers.
    /// </summary>
    internal static Rule<TimeoutSubtype[]> AvailableTimeoutTypes => new()
    {
        Value = new[]
        {
            TimeoutSubtype.Full,
            TimeoutSubtype.Officials
        }
    };

    /// <summary>
    /// Only the flag is set here; the handling of the last two minutes happens where the rule is
    /// read.
    /// </summary>
    internal static Rule<bool> EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes => new()
    {
        Value = true,
    };

    #endregion

    #region HeadCoachChallengeRules

    /// <summary>
    /// Sets a separate Wheelchair value alongside Value; here it is false while Value is true.
    /// </summary>
    internal static Rule<bool> HeadCoachChallengeIsEnabled => new()
    {
        Value = true,
        Wheelchair = false,
    };

    /// <summary>
    /// Matches the flag above: 1 challenge per team in the standard setting and 0 under Wheelchair.
    /// </summary>
    internal static Rule<int> MaxHeadCoachChallengesPerTeam => new()
    {
        Value = 1,
        Wheelchair = 0,
    };

    /// <summary>
    /// Lists the subtypes a head coach challenge may take under this ruleset.
    /// </summary>
    internal static Rule<HeadCoachChallengeSubtype[]> HeadCoachChallengeSubtypes => new()
    {
        Value = new[]
        {
            HeadCoachChallengeSubtype.GameOrShotClock,
            HeadCoachChallengeSubtype.TwoPoints,
            HeadCoachChallengeSubtype.ThreePoints,
            HeadCoachChallengeSubtype.FreeThrowShooter,
            HeadCoachChallengeSubtype.OutOfBounds,
            HeadCoachChallengeSubtype.Foul,
            HeadCoachChallengeSubtype.GoalTendingOrBasketInterference,
            HeadCoachChallengeSubtype.InvolvementInActOfViolence,
        }
    };

    #endregion

    #region FoulTypeGroups

    /// <summary>
    /// Fifteen subtypes treated as technical fouls, including the double, coach and bench variants
    /// and both categories.
    /// </summary>
    internal static Rule<FoulSubtype[]> TechnicalFoulTypes => new()
    {
        Value = new[]
        {
            FoulSubtype.Technical,
            FoulSubtype.AdministrativeTechnical,
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachTechnical,
            FoulSubtype.BenchTechnicalCategory1,
            FoulSubtype.CoachTechnicalCategory1,
            FoulSubtype.DoubleTechnical,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.DirectCoachTechnical,
            FoulSubtype.DoubleBenchTechnical,
            FoulSubtype.DoubleCoachTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.TechnicalLifting,
            FoulSubtype.TechnicalCategory1,
            FoulSubtype.TechnicalCategory2,
        }
    };

    /// <summary>
    /// Only the player and coach disqualifying subtypes are listed; other disqualifying variants
    /// such as DisqualifyingShooting are absent from this group.
    /// </summary>
    internal static Rule<FoulSubtype[]> DisqualifyingFoulTypesNotRequiringLocation => new()
    {
        Value = new[]
        {
            FoulSubtype.Disqualifying,
            FoulSubtype.CoachDisqualifying,
        }
    };

    /// <summary>
    /// None is included, so an action whose subtype is None is also excluded from team foul
    /// counting.
    /// </summary>
    internal static Rule<FoulSubtype[]> FoulsNotCountedTowardTeamFouls => new()
    {
        Value = new[]
        {
            FoulSubtype.None,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.CoachTechnical,
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachTechnicalCategory1,
            FoulSubtype.BenchTechnicalCategory1,
            FoulSubtype.Fighting,
            FoulSubtype.FightingActiveInvolvement,
            FoulSubtype.FightingLeavingBenchArea,
        }
    };

    /// <summary>
    /// Technical-type subtypes that can count as compensating fouls without a fouled player being
    /// recorded.
    /// </summary>
    internal static Rule<FoulSubtype[]> CompensationFoulTypesNotRequiringFoulOn => new()
    {
        Value = new[]
        {
            FoulSubtype.Technical,
            FoulSubtype.TechnicalLifting,
            FoulSubtype.CoachTechnical,
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachTechnicalCategory1,
            FoulSubtype.BenchTechnicalCategory1,
            FoulSubtype.TechnicalCategory1,
            FoulSubtype.TechnicalCategory2,
        }
    };

    /// <summary>
    /// Compensating subtypes that, unlike the group above, need the fouled player to be recorded.
    /// </summary>
    internal static Rule<FoulSubtype[]> CompensationFoulTypesRequiringFoulOn => new()
    {
        Value = new[]
        {
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.Disqualifying,
            FoulSubtype.Flagrant,
            FoulSubtype.FlagrantShooting,
            FoulSubtype.Disruptive,
            FoulSubtype.DisruptiveShooting,
        }
    };

    /// <summary>
    /// Subtypes in this group are paired with an offensive turnover; Offensive is listed alongside
    /// several technical and disqualifying variants.
    /// </summary>
    internal static Rule<FoulSubtype[]> OffensiveTurnoverFoulType => new()
    {
        Value = new[]
        {
            FoulSubtype.Offensive,
            FoulSubtype.Disqualifying,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.Flagrant,
            FoulSubtype.Disruptive,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.DirectCoachTechnical,
            FoulSubtype.AdministrativeTechnical,
        }
    };

    #endregion

    /// <summary>
    /// Calls the factory on every read, so the dictionary is rebuilt each time the property is
    /// accessed.
    /// </summary>
    internal static Rule<Dictionary<FoulSubtype, FoulNotation>> ScoresheetFoulNotations =>
        Rule<Dictionary<FoulSubtype, FoulNotation>>.Default(CreateScoresheetFoulNotations());

    /// <summary>
    /// Builds the foul-subtype-to-notation map one group of subtypes at a time; subtypes not named
    /// in these calls, such as TechnicalLifting or DoubleTechnical, get no entry.
    /// </summary>
    private static Dictionary<FoulSubtype, FoulNotation> CreateScoresheetFoulNotations()
    {
        var builder = ScoresheetFoulNotationsBuilder.Create();
        // Ordinary personal fouls of every kind share the plain Personal notation.
        builder.FoulTypes(
                FoulSubtype.Personal,
                FoulSubtype.Shooting,
                FoulSubtype.Double,
                FoulSubtype.Offensive,
                FoulSubtype.ThrowIn
            )
            .HaveNotation(FoulNotation.Personal);
        // Fighting subtypes are written with the Disqualifying notation on the scoresheet, while
        // the disqualification rules below give them FightingDisqualification instead.
        builder.FoulTypes(
                FoulSubtype.Fighting,
                FoulSubtype.FightingActiveInvolvement,
                FoulSubtype.FightingLeavingBenchArea
            )
            .HaveNotation(FoulNotation.Disqualifying);
        builder.FoulTypes(
                FoulSubtype.Technical
            )
            .HaveNotation(FoulNotation.Technical);
        builder.FoulTypes(
                FoulSubtype.Unsportsmanlike,
                FoulSubtype.UnsportsmanlikeShooting
            )
            .HaveNotation(FoulNotation.Unsportsmanlike);
        builder.FoulTypes(
                FoulSubtype.Disqualifying,
                FoulSubtype.DisqualifyingShooting,
                FoulSubtype.CoachDisqualifying
            )
            .HaveNotation(FoulNotation.Disqualifying);
        // The notation values are combined with bitwise OR, e.g. Circled | Bench marks a bench
        // technical as a circled entry.
        builder.FoulTypes(
                FoulSubtype.BenchTechnical,
                FoulSubtype.BenchTechnicalCategory1
            )
            .HaveNotation(FoulNotation.Circled | FoulNotation.Bench);
        builder.FoulTypes(
                FoulSubtype.CoachTechnical,
                FoulSubtype.CoachTechnicalCategory1
            )
            .HaveNotation(FoulNotation.Circled | FoulNotation.Coach);
        builder.FoulTypes(
                FoulSubtype.Flagrant,
                FoulSubtype.FlagrantShooting
            )
            .HaveNotation(FoulNotation.Circled | FoulNotation.Flagrant);
        // Category 1 technicals are circled, whereas category 2 below keeps the plain Technical
        // notation.
        builder.FoulTypes(
                FoulSubtype.TechnicalCategory1
            )
            .HaveNotation(FoulNotation.Circled | FoulNotation.Technical);
        builder.FoulTypes(
                FoulSubtype.TechnicalCategory2
            )
            .HaveNotation(FoulNotation.Technical);
        builder.FoulTypes(
                FoulSubtype.Disruptive,
                FoulSubtype.DisruptiveShooting
            )
            .HaveNotation(FoulNotation.Disruptive);
        // Build is called only after all groups have been registered, so the returned dictionary
        // holds every mapping above.
        return builder.Build();
    }

    /// <summary>
    /// Lists the subtypes that count as compensating when no free throws are attached to them.
    /// </summary>
    internal static Rule<FoulSubtype[]> FoulsWhichAreCompensationIfNoFreeThrows => new()
    {
        Value = new[]
        {
            FoulSubtype.Shooting,
            FoulSubtype.Technical,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.UnsportsmanlikeShooting,
            FoulSubtype.Disqualifying,
            FoulSubtype.DisqualifyingShooting,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachTechnical,
            FoulSubtype.BenchTechnicalCategory1,
            FoulSubtype.CoachTechnicalCategory1,
            FoulSubtype.TechnicalCategory1,
            FoulSubtype.TechnicalCategory2,
            FoulSubtype.Flagrant,
            FoulSubtype.FlagrantShooting,
            FoulSubtype.Disruptive,
            FoulSubtype.DisruptiveShooting
        }
    };

    /// <summary>
    /// Only three subtypes are listed; their shooting variants are not part of this group.
    /// </summary>
    internal static Rule<FoulSubtype[]> FoulsNotChangingPossessionArrowOnPeriodStart => new()
    {
        Value = new[]
        {
            FoulSubtype.Flagrant,
            FoulSubtype.Disruptive,
            FoulSubtype.Disqualifying,
        }
    };

    /// <summary>
    /// Like the notation map, the disqualification rules are rebuilt on each read.
    /// </summary>
    internal static Rule<DisqualificationRules> DisqualificationRules =>
        Rule<DisqualificationRules>.Default(CreateDisqualificationRules());

    /// <summary>
    /// Registers each ejection condition as a group of foul subtypes with a count, then an ejection
    /// reason and a notation; Compile returns the finished DisqualificationRules.
    /// </summary>
    private static DisqualificationRules CreateDisqualificationRules()
    {
        var builder = DisqualificationRulesBuilder.Create();

        // Each group is paired with a count of 1 here, together with the Disqualified reason and
        // no extra notation.
        builder.FoulTypeIn(new[] { FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting }, 1)
            .HasEjectionReason(EjectionReason.Disqualified)
            .DoesNotHaveSpecialNotation();

        builder.FoulTypeIn(new[] { FoulSubtype.Fighting, FoulSubtype.FightingActiveInvolvement, FoulSubtype.FightingLeavingBenchArea }, 1)
            .HasEjectionReason(EjectionReason.Fighting)
            .HasNotation(FoulNotation.FightingDisqualification);

        // Paired with a count of 2 across Technical and TechnicalLifting together, e.g. one of
        // each is treated the same as two Technical fouls.
        builder.FoulTypeIn(new[] { FoulSubtype.Technical, FoulSubtype.TechnicalLifting }, 2)
            .HasEjectionReason(EjectionReason.TechnicalMaxCount)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeIn(new[] { FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting }, 2)
            .HasEjectionReason(EjectionReason.UnsportsmanlikeMaxCount)
            .HasNotation(FoulNotation.GameDisqualification);

        // A combination chains groups with And, each with its own count: here one technical-type
        // foul plus one unsportsmanlike-type foul.
        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.Technical, FoulSubtype.TechnicalLifting }, 1)
                .And(new[]
                    { FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting }, 1)
            .HasEjectionReason(EjectionReason.OneTechnicalAndOneUnsportsmanlike)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeIn(new[] { FoulSubtype.CoachDisqualifying }, 1)
            .HasEjectionReason(EjectionReason.Disqualified)
            .DoesNotHaveSpecialNotation();

        // Two bench rules share the same groups: three bench technicals alone
        // (BenchTechnicalMaxCount) and, below, two bench plus one coach technical (TwoBOneCRule).
        builder.FoulTypeCombinationOf(new[] { FoulSubtype.BenchTechnical, FoulSubtype.BenchTechnicalCategory1 }, 3)
            .HasEjectionReason(EjectionReason.BenchTechnicalMaxCount)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[] { FoulSubtype.CoachTechnical, FoulSubtype.CoachTechnicalCategory1 }, 2)
            .HasEjectionReason(EjectionReason.CoachTechnicalMaxCount)
            .HasNotation(FoulNotation.GameDisqualification);

        // And adds a second group, so this condition needs two bench technicals and one coach
        // technical.
        builder.FoulTypeCombinationOf(new[] { FoulSubtype.BenchTechnical, FoulSubtype.BenchTechnicalCategory1 }, 2)
                .And(new[] { FoulSubtype.CoachTechnical, FoulSubtype.CoachTechnicalCategory1 }, 1)
            .HasEjectionReason(EjectionReason.TwoBOneCRule)
            .HasNotation(FoulNotation.GameDisqualification);

        // The next three conditions pair one player technical or unsportsmanlike foul with coach
        // and bench technicals in different counts, all with the PlayerAsCoachDisqualification
        // reason.
        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.Technical, FoulSubtype.TechnicalLifting, FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting }, 1)
                .And(new[] { FoulSubtype.CoachTechnical, FoulSubtype.CoachTechnicalCategory1 }, 1)
            .HasEjectionReason(EjectionReason.PlayerAsCoachDisqualification)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.Technical, FoulSubtype.TechnicalLifting, FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting }, 1)
                .And(new[] { FoulSubtype.BenchTechnical, FoulSubtype.BenchTechnicalCategory1 }, 2)
            .HasEjectionReason(EjectionReason.PlayerAsCoachDisqualification)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.Technical, FoulSubtype.TechnicalLifting, FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting }, 1)
                .And(new[] { FoulSubtype.BenchTechnical, FoulSubtype.BenchTechnicalCategory1 }, 1)
                .And(new[] { FoulSubtype.CoachTechnical, FoulSubtype.CoachTechnicalCategory1 }, 1)
            .HasEjectionReason(EjectionReason.PlayerAsCoachDisqualification)
            .HasNotation(FoulNotation.GameDisqualification);

        // Repeats the three player-as-coach combinations with a category 1 technical, lifting or
        // flagrant foul as the player-side group.
        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.TechnicalCategory1, FoulSubtype.TechnicalLifting, FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting }, 1)
                .And(new[] { FoulSubtype.CoachTechnical, FoulSubtype.CoachTechnicalCategory1 }, 1)
            .HasEjectionReason(EjectionReason.PlayerAsCoachDisqualification)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.TechnicalCategory1, FoulSubtype.TechnicalLifting, FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting }, 1)
                .And(new[] { FoulSubtype.BenchTechnical, FoulSubtype.BenchTechnicalCategory1 }, 2)
            .HasEjectionReason(EjectionReason.PlayerAsCoachDisqualification)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.TechnicalCategory1, FoulSubtype.TechnicalLifting, FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting }, 1)
                .And(new[] { FoulSubtype.BenchTechnical, FoulSubtype.BenchTechnicalCategory1 }, 1)
                .And(new[] { FoulSubtype.CoachTechnical, FoulSubtype.CoachTechnicalCategory1 }, 1)
            .HasEjectionReason(EjectionReason.PlayerAsCoachDisqualification)
            .HasNotation(FoulNotation.GameDisqualification);

        // Category 1 technical and flagrant fouls count from separate groups, one of each.
        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.TechnicalCategory1 }, 1)
                .And(new[] { FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting }, 1)
            .HasEjectionReason(EjectionReason.OneTechnicalCategory1AndOneFlagrant)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting }, 2)
            .HasEjectionReason(EjectionReason.FlagrantMaxCount)
            .HasNotation(FoulNotation.GameDisqualification);

        builder.FoulTypeCombinationOf(new[]
                    { FoulSubtype.TechnicalCategory1 }, 2)
            .HasEjectionReason(EjectionReason.TechnicalCategory1MaxCount)
            .HasNotation(FoulNotation.GameDisqualification);

        // Compile is the last call, after every condition above has been registered.
        return builder.Compile();
    }

    /// <summary>
    /// Returns a new array on each call, with one entry per staff type.
    /// </summary>
    internal static TeamStaffCardinality[] TeamStaffCardinalities()
    {
        return new[]
        {
            new TeamStaffCardinality
            {
                // Min and Max are both 1, so exactly one head coach; assistant coaches range from
                // 0 to 2 and accompanying delegation members from 0 to 20.
                TeamMemberType = TeamMemberType.Coach,
                Max = 1,
                Min = 1,
            },
            new TeamStaffCardinality
            {
                TeamMemberType = TeamMemberType.AssistantCoach,
                Max = 2,
                Min = 0
            },
            new TeamStaffCardinality
            {
                TeamMemberType = TeamMemberType.AccompanyingDelegationMember,
                Max = 20,
                Min = 0
            }
        };
    }
}
