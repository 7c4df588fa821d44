/*
 * Supplies one ruleset's default configuration as static members of an internal class. Each
 * Rule<T> property carries a general Value and, for some rules, separate Men and Women values.
 * Every property and method is expression-bodied around `new`, so each read builds a fresh object
 * and callers can change what they get back without touching later reads. Officials and staff
 * limits are plain arrays rather than Rule<T>, so they have no Men or Women variants.
 * Disqualification thresholds are put together with DisqualificationRulesBuilder in two private
 * factories, one for men and one for women.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Rulesets.Builders;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Altavan;

static class Rules
{
    /// <summary>
    /// Men and Women give the same regulation time: 2 × 1200 s and 4 × 600 s are both 2400 s, or 40
    /// minutes. Change the count and the length together if that total must hold.
    /// </summary>
    internal static Rule<int> NumberOfPeriods => new() { Value = 4, Men = 2, Women = 4 };

    internal static Rule<int> PeriodLengthInSeconds => new() { Value = 600, Men = 1200, Women = 600 };

    internal static Rule<int> OverTimePeriodLengthInSeconds => new() { Value = 300 };

    internal static Rule<int> ShotClockLengthInSeconds => new() { Value = 25 };

    internal static Rule<int> BreakHalfLengthInSeconds => new() { Value = 900 };

    internal static Rule<int> BreakPeriodLengthInSeconds => new() { Value = 75 };

    internal static Rule<int> FoulsPerPlayerPerGame => new() { Value = 5 };

    internal static Rule<int> CoachEjectionLimit => new() { Value = 3 };

    /// <summary>
    /// Women's value is 4 while Value and Men are both 9, so readers that take Value alone get the
    /// men's number.
    /// </summary>
    internal static Rule<int> FoulsPerTeamBeforeBonus => new() { Value = 9, Men = 9, Women = 4 };

    internal static Rule<int> FoulsTechnical => new() { Value = 2 };

    /// <summary>
    /// Women is 0 here even though IsOneAndOneFreeThrowsEnabled below is true for all.
    /// </summary>
    internal static Rule<int> NumberOfTeamFoulsBeforeOneAndOne => new() { Value = 6, Men = 6, Women = 0 };

    internal static Rule<bool> IsOneAndOneFreeThrowsEnabled => new() { Value = true };

    /// <summary>
    /// All seven timeout caps that follow are 0 and are set only through Value, with no Men or
    /// Women entries.
    /// </summary>
    internal static Rule<int> MaxTimeoutsInPeriod1 => new() { Value = 0 };

    internal static Rule<int> MaxTimeoutsInPeriod2 => new() { Value = 0 };

    internal static Rule<int> MaxTimeoutsInPeriod3 => new() { Value = 0 };

    internal static Rule<int> MaxTimeoutsInPeriod4 => new() { Value = 0 };

    internal static Rule<int> MaxTimeoutsInHalf1 => new() { Value = 0 };

    internal static Rule<int> MaxTimeoutsInHalf2 => new() { Value = 0 };

    internal static Rule<int> MaxTimeoutsInOvertime => new() { Value = 0 };

    /// <summary>
    /// The enum is fully qualified because the simple name inside this class refers to this
    /// property, whose type is Rule&lt;…&gt; and not the enum.
    /// </summary>
    internal static Rule<TimeoutCountingStyle> TimeoutCountingStyle => new() { Value = Models.Actions.TimeoutCountingStyle.Unlimited };

    internal static Rule<TimeoutSubtype[]> AvailableTimeoutTypes => new() { Value = new [] { TimeoutSubtype.Full, TimeoutSubtype.Short, TimeoutSubtype.Commercial } };

    internal static Rule<bool> HeadCoachChallengeIsEnabled => new() { Value = true };

    internal static Rule<int> MaxHeadCoachChallengesPerTeam => new() { Value = 2, Men = 2, Women = 99 };

    /// <summary>
    /// Value is the union of both lists: Men has 3 entries and lacks Possession and
    /// BackcourtViolation, Women has 4 and lacks GoalTendingOrBasketInterference.
    /// </summary>
    internal static Rule<HeadCoachChallengeSubtype[]> HeadCoachChallengeSubtypes => new ()
    {
        Value = new[] { HeadCoachChallengeSubtype.Foul, HeadCoachChallengeSubtype.OutOfBounds, HeadCoachChallengeSubtype.GoalTendingOrBasketInterference, HeadCoachChallengeSubtype.Possession, HeadCoachChallengeSubtype.BackcourtViolation },
        Men = new[] { HeadCoachChallengeSubtype.Foul, HeadCoachChallengeSubtype.OutOfBounds, HeadCoachChallengeSubtype.GoalTendingOrBasketInterference },
        Women = new[] { HeadCoachChallengeSubtype.Foul, HeadCoachChallengeSubtype.OutOfBounds, HeadCoachChallengeSubtype.Possession, HeadCoachChallengeSubtype.BackcourtViolation }
    };

    internal static Rule<bool> EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes => new() { Value = false };

    /// <summary>
    /// Min equals Max in every entry, which fixes an exact crew of one Referee and two Umpires,
    /// three in all, with no Commissioner or TechnicalDelegate allowed.
    /// </summary>
    internal static OfficialsCardinality[] OfficialCardinalities() => new[]
    {
        new OfficialsCardinality { OfficialType = OfficialType.Referee, Max = 1, Min = 1 },
        new OfficialsCardinality { OfficialType = OfficialType.Commissioner, Max = 0, Min = 0 },
        new OfficialsCardinality { OfficialType = OfficialType.TechnicalDelegate, Max = 0, Min = 0 },
        new OfficialsCardinality { OfficialType = OfficialType.Umpire, Max = 2, Min = 2 }
    };

    /// <summary>
    /// Exactly one Coach is required, and between zero and two AssistantCoach entries are accepted.
    /// </summary>
    internal static TeamStaffCardinality[] TeamStaffCardinalities() => new[]
    {
        new TeamStaffCardinality { TeamMemberType = TeamMemberType.Coach, Max = 1, Min = 1 },
        new TeamStaffCardinality { TeamMemberType = TeamMemberType.AssistantCoach, Max = 2, Min = 0 }
    };
 
    /// <summary>
    /// The 25 subtypes listed here are separate from FoulsTechnical above, which is a plain count
    /// of 2.
    /// </summary>
    internal static Rule<FoulSubtype[]> TechnicalFoulTypes => new()
    {
        Value = new[] 
        {
            FoulSubtype.Technical,
            FoulSubtype.AdministrativeTechnical,
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachTechnical,
            FoulSubtype.DoubleTechnical,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.DirectCoachTechnical,
            FoulSubtype.DoubleBenchTechnical,
            FoulSubtype.DoubleCoachTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.ClassABenchTechnical,
            FoulSubtype.ClassACoachTechnical,
            FoulSubtype.ClassBBenchTechnical,
            FoulSubtype.ClassBCoachTechnical,
            FoulSubtype.ContactDeadBallTechnical,
            FoulSubtype.Flagrant2Technical,
            FoulSubtype.ClassATechnical,
            FoulSubtype.ClassBTechnical,
            FoulSubtype.DelayBoundaryPlaneBenchTechnical,
            FoulSubtype.DelayCourtNotReadyBenchTechnical,
            FoulSubtype.DelayHuddlesBenchTechnical,
            FoulSubtype.DelayInterferingWithBallBenchTechnical,
            FoulSubtype.FakingBeingFouledBenchTechnical,
            FoulSubtype.ExcessiveTimeoutTechnical,
            FoulSubtype.TooManyPlayersParticipatingTechnical
        }
    };

    internal static Rule<FoulSubtype[]> DisqualifyingFoulTypesNotRequiringLocation => new()
    {
        Value = new[] { FoulSubtype.Disqualifying, FoulSubtype.CoachDisqualifying }
    };
    
    /// <summary>
    /// None is listed along with the Class B technicals and the fighting subtypes, while the
    /// matching Class A technicals are not in this list.
    /// </summary>
    internal static Rule<FoulSubtype[]> FoulsNotCountedTowardTeamFouls => new()
    {
        Value = new[]
        {
            FoulSubtype.None,
            FoulSubtype.AdministrativeTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.ClassBTechnical,
            FoulSubtype.ClassBCoachTechnical,
            FoulSubtype.ClassBBenchTechnical,
            FoulSubtype.Fighting,
            FoulSubtype.FightingActiveInvolvement,
            FoulSubtype.FightingLeavingBenchArea,
        }
    };

    /// <summary>
    /// `[]` yields a new empty array on each read, so these rules are set but hold no subtypes.
    /// </summary>
    internal static Rule<FoulSubtype[]> CompensationFoulTypesNotRequiringFoulOn => new() { Value = [] };

    internal static Rule<FoulSubtype[]> CompensationFoulTypesRequiringFoulOn => new() { Value = [] };

    /// <summary>
    /// Most entries repeat TechnicalFoulTypes, but Technical, CoachTechnical, DoubleTechnical,
    /// DoubleBenchTechnical and DoubleCoachTechnical are left out, and non-technical subtypes such
    /// as Offensive, Unsportsmanlike and the flagrants are added.
    /// </summary>
    internal static Rule<FoulSubtype[]> OffensiveTurnoverFoulType => new()
    {
        Value = new[]
        {
            FoulSubtype.Offensive,
            FoulSubtype.Disqualifying,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.BenchTechnical,
            FoulSubtype.ClassATechnical,
            FoulSubtype.ClassABenchTechnical,
            FoulSubtype.ClassACoachTechnical,
            FoulSubtype.ClassBTechnical,
            FoulSubtype.ClassBBenchTechnical,
            FoulSubtype.ClassBCoachTechnical,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.DirectCoachTechnical,
            FoulSubtype.Flagrant1,
            FoulSubtype.Flagrant2,
            FoulSubtype.Flagrant2Technical,
            FoulSubtype.AdministrativeTechnical,
            FoulSubtype.ContactDeadBallTechnical,
            FoulSubtype.DelayBoundaryPlaneBenchTechnical,
            FoulSubtype.DelayCourtNotReadyBenchTechnical,
            FoulSubtype.DelayHuddlesBenchTechnical,
            FoulSubtype.DelayInterferingWithBallBenchTechnical,
            FoulSubtype.FakingBeingFouledBenchTechnical,
            FoulSubtype.ExcessiveTimeoutTechnical,
            FoulSubtype.TooManyPlayersParticipatingTechnical
        }
    };

    /// <summary>
    /// The dictionary starts empty, and a new one is built on every read.
    /// </summary>
    internal static Rule<Dictionary<FoulSubtype, FoulNotation>> ScoresheetFoulNotations => new() { Value = new() };

    internal static Rule<FoulSubtype[]> FoulsWhichAreCompensationIfNoFreeThrows => new() { Value = [] };

    internal static Rule<FoulSubtype[]> FoulsNotChangingPossessionArrowOnPeriodStart => new() { Value = [] };

    /// <summary>
    /// Value and Men each call the men's factory, so every read compiles three separate rule sets,
    /// two of them with the same content.
    /// </summary>
    internal static Rule<DisqualificationRules> DisqualificationRules => new()
    {
        Value = CreateMenDisqualificationRules(),
        Men = CreateMenDisqualificationRules(),
        Women = CreateWomenDisqualificationRules()
    };

    private static DisqualificationRules CreateMenDisqualificationRules()
    {
        // All rules for this audience are added through one builder, and Compile is called only
        // after the last chain has been declared.
        var builder = DisqualificationRulesBuilder.Create();
        // The integer after each subtype list is the count paired with it, so here a single
        // Flagrant2 or Flagrant2Technical maps to FlagrantTwo.
        builder
            .FoulTypeIn([FoulSubtype.Flagrant2, FoulSubtype.Flagrant2Technical], 1)
            .HasEjectionReason(EjectionReason.FlagrantTwo)
            .DoesNotHaveSpecialNotation();

        // The reason names follow the counts: two ClassATechnical give TwoARule, and three
        // ClassBTechnical below give ThreeBRule.
        builder
            .FoulTypeIn([FoulSubtype.ClassATechnical], 2)
            .HasEjectionReason(EjectionReason.TwoARule)
            .DoesNotHaveSpecialNotation();

        builder
            .FoulTypeIn([FoulSubtype.ClassBTechnical], 3)
            .HasEjectionReason(EjectionReason.ThreeBRule)
            .DoesNotHaveSpecialNotation();

        // This chain pairs two conditions, one ClassATechnical and two ClassBTechnical, under one
        // reason, OneAAndTwoBRule.
        builder
            .FoulTypeCombinationOf([FoulSubtype.ClassATechnical], 1)
            .And([FoulSubtype.ClassBTechnical], 2)
            .HasEjectionReason(EjectionReason.OneAAndTwoBRule)
            .DoesNotHaveSpecialNotation();

        return builder.Compile();
    }

    private static DisqualificationRules CreateWomenDisqualificationRules()
    {
        // Unlike the men's set, Flagrant2Technical appears in none of these rules, and Flagrant2
        // stands alone at a count of 1.
        var builder = DisqualificationRulesBuilder.Create();
        builder
            .FoulTypeIn([FoulSubtype.PlayerTechnical, FoulSubtype.DoubleTechnical], 2)
            .HasEjectionReason(EjectionReason.TwoPlayerTechnical)
            .DoesNotHaveSpecialNotation();

        // A count of 1 ties either disqualifying subtype directly to the Disqualified reason.
        builder
            .FoulTypeIn([FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting], 1)
            .HasEjectionReason(EjectionReason.Disqualified)
            .DoesNotHaveSpecialNotation();

        // Intentional is grouped with both unsportsmanlike subtypes, so any mix of two from these
        // three is paired with UnsportsmanlikeMaxCount.
        builder
            .FoulTypeIn([FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting, FoulSubtype.Intentional], 2)
            .HasEjectionReason(EjectionReason.UnsportsmanlikeMaxCount)
            .DoesNotHaveSpecialNotation();

        // Flagrant1 appears again in the combined rule further down with a count of 1 together
        // with one technical, so the two rules share that subtype.
        builder
            .FoulTypeIn([FoulSubtype.Flagrant1], 2)
            .HasEjectionReason(EjectionReason.FlagrantMaxCount)
            .DoesNotHaveSpecialNotation();

        builder
            .FoulTypeIn([FoulSubtype.Flagrant2], 1)
            .HasEjectionReason(EjectionReason.FlagrantTwo)
            .DoesNotHaveSpecialNotation();

        // This chain pairs one Flagrant1 with one PlayerTechnical or DoubleTechnical under
        // FlagrantAndTechnical.
        builder
            .FoulTypeIn([FoulSubtype.Flagrant1], 1)
            .And([FoulSubtype.PlayerTechnical, FoulSubtype.DoubleTechnical], 1)
            .HasEjectionReason(EjectionReason.FlagrantAndTechnical)
            .DoesNotHaveSpecialNotation();

        return builder.Compile();
    }
}
