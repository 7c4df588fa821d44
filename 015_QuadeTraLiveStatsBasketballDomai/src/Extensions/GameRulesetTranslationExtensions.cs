/*
 * Translates ruleset-model values back out: PossessionHandling goes to the domain enum, and foul
 * subtypes go to ActionSubtypeDto, either one at a time or as a whole Rule<FoulSubtype[]>. Every
 * mapping is a switch over named members, so a value is matched by member and not by its
 * underlying number. Any member without an arm throws ArgumentOutOfRangeException. If a member is
 * added to either source enum, it needs a matching arm here; otherwise converting that member
 * fails at run time, not at compile time.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using ActionSubtypeDto = QuadeTra.LiveStats.Basketball.DataContracts.ActionSubtypeDto;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions;

internal static class GameRulesetTranslationExtensions
{
    /// <summary>
    /// Ruleset to domain: Fiba maps to Fiba, Meltania to Meltania and None to None. A value cast
    /// from an unnamed integer reaches the discard arm and throws, and the exception carries the
    /// offending value.
    /// </summary>
    public static PossessionHandling ToDomain(this Basketball.Rulesets.Models.Games.PossessionHandling value) => value switch
    {
        Basketball.Rulesets.Models.Games.PossessionHandling.Fiba => PossessionHandling.Fiba,
        Basketball.Rulesets.Models.Games.PossessionHandling.Meltania => PossessionHandling.Meltania,
        Basketball.Rulesets.Models.Games.PossessionHandling.None => PossessionHandling.None,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Reads Value from the rule and maps each entry, in order, into a new array. For example, a
    /// rule holding [Shooting, Double] gives [Shooting, DoublePersonal], and an empty array gives
    /// an empty result. ToArray evaluates immediately, so an unmapped subtype throws during this
    /// call and not later.
    /// </summary>
    public static ActionSubtypeDto[] ToDtoActions(this Rule<FoulSubtype[]> foulSubTypes) =>
        foulSubTypes.Value.Select(s => s.ToDtoAction()).ToArray();

    /// <summary>
    /// Nearly every arm maps to the ActionSubtypeDto member with the same name. The one exception
    /// is FoulSubtype.Double, which becomes ActionSubtypeDto.DoublePersonal, so code that matches
    /// on DTO names must look for DoublePersonal; the double technical variants, such as
    /// DoubleTechnical, keep their names. ActionSubtypeDto.None is produced only from
    /// FoulSubtype.None, never as a fallback. Any FoulSubtype without an arm throws
    /// ArgumentOutOfRangeException with the value attached.
    /// </summary>
    public static ActionSubtypeDto ToDtoAction(this FoulSubtype value) => value switch
        {
            FoulSubtype.None                                   => ActionSubtypeDto.None,
            FoulSubtype.Offensive                              => ActionSubtypeDto.Offensive,
            FoulSubtype.Shooting                               => ActionSubtypeDto.Shooting,
            FoulSubtype.NonShooting                            => ActionSubtypeDto.NonShooting,
            FoulSubtype.Technical                              => ActionSubtypeDto.Technical,
            FoulSubtype.Unsportsmanlike                        => ActionSubtypeDto.Unsportsmanlike,
            FoulSubtype.UnsportsmanlikeShooting                => ActionSubtypeDto.UnsportsmanlikeShooting,
            FoulSubtype.Disqualifying                          => ActionSubtypeDto.Disqualifying,
            FoulSubtype.DisqualifyingShooting                  => ActionSubtypeDto.DisqualifyingShooting,
            FoulSubtype.BenchTechnical                         => ActionSubtypeDto.BenchTechnical,
            FoulSubtype.CoachTechnical                         => ActionSubtypeDto.CoachTechnical,
            FoulSubtype.CoachDisqualifying                     => ActionSubtypeDto.CoachDisqualifying,
            FoulSubtype.ClassATechnical                        => ActionSubtypeDto.ClassATechnical,
            FoulSubtype.ClassACoachTechnical                   => ActionSubtypeDto.ClassACoachTechnical,
            FoulSubtype.ClassABenchTechnical                   => ActionSubtypeDto.ClassABenchTechnical,
            FoulSubtype.ClassBTechnical                        => ActionSubtypeDto.ClassBTechnical,
            FoulSubtype.ClassBCoachTechnical                   => ActionSubtypeDto.ClassBCoachTechnical,
            FoulSubtype.ClassBBenchTechnical                   => ActionSubtypeDto.ClassBBenchTechnical,
            FoulSubtype.AdministrativeTechnical                => ActionSubtypeDto.AdministrativeTechnical,
            FoulSubtype.DoubleTechnical                        => ActionSubtypeDto.DoubleTechnical,
            FoulSubtype.DoubleCoachTechnical                   => ActionSubtypeDto.DoubleCoachTechnical,
            FoulSubtype.DoubleBenchTechnical                   => ActionSubtypeDto.DoubleBenchTechnical,
            FoulSubtype.Flagrant2Technical                     => ActionSubtypeDto.Flagrant2Technical,
            FoulSubtype.ContactDeadBallTechnical               => ActionSubtypeDto.ContactDeadBallTechnical,
            FoulSubtype.IndirectCoachTechnical                 => ActionSubtypeDto.IndirectCoachTechnical,
            FoulSubtype.DirectCoachTechnical                   => ActionSubtypeDto.DirectCoachTechnical,
            FoulSubtype.PlayerTechnical                        => ActionSubtypeDto.PlayerTechnical,
            FoulSubtype.Personal                               => ActionSubtypeDto.Personal,
            FoulSubtype.LooseBall                              => ActionSubtypeDto.LooseBall,
            FoulSubtype.Double                                 => ActionSubtypeDto.DoublePersonal,
            FoulSubtype.Flagrant                               => ActionSubtypeDto.Flagrant,
            FoulSubtype.FlagrantShooting                       => ActionSubtypeDto.FlagrantShooting,
            FoulSubtype.Flagrant1                              => ActionSubtypeDto.Flagrant1,
            FoulSubtype.Flagrant2                              => ActionSubtypeDto.Flagrant2,
            FoulSubtype.TechnicalLifting                       => ActionSubtypeDto.TechnicalLifting,
            FoulSubtype.Intentional                            => ActionSubtypeDto.Intentional,
            FoulSubtype.ThrowIn                                => ActionSubtypeDto.ThrowIn,
            FoulSubtype.DelayHuddlesBenchTechnical             => ActionSubtypeDto.DelayHuddlesBenchTechnical,
            FoulSubtype.DelayCourtNotReadyBenchTechnical       => ActionSubtypeDto.DelayCourtNotReadyBenchTechnical,
            FoulSubtype.DelayBoundaryPlaneBenchTechnical       => ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical,
            FoulSubtype.DelayInterferingWithBallBenchTechnical => ActionSubtypeDto.DelayInterferingWithBallBenchTechnical,
            FoulSubtype.FakingBeingFouledBenchTechnical        => ActionSubtypeDto.FakingBeingFouledBenchTechnical,
            FoulSubtype.Fighting                               => ActionSubtypeDto.Fighting,
            FoulSubtype.FightingActiveInvolvement              => ActionSubtypeDto.FightingActiveInvolvement,
            FoulSubtype.FightingLeavingBenchArea               => ActionSubtypeDto.FightingLeavingBenchArea,
            FoulSubtype.ExcessiveTimeoutTechnical              => ActionSubtypeDto.ExcessiveTimeoutTechnical,
            FoulSubtype.TooManyPlayersParticipatingTechnical   => ActionSubtypeDto.TooManyPlayersParticipatingTechnical,
            FoulSubtype.TechnicalCategory1                     => ActionSubtypeDto.TechnicalCategory1,
            FoulSubtype.TechnicalCategory2                     => ActionSubtypeDto.TechnicalCategory2,
            FoulSubtype.Disruptive                             => ActionSubtypeDto.Disruptive,
            FoulSubtype.DisruptiveShooting                     => ActionSubtypeDto.DisruptiveShooting,
            FoulSubtype.BenchTechnicalCategory1                => ActionSubtypeDto.BenchTechnicalCategory1,
            FoulSubtype.CoachTechnicalCategory1                => ActionSubtypeDto.CoachTechnicalCategory1,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
