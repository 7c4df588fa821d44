using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using ActionSubtypeDto = QuadeTra.LiveStats.Basketball.DataContracts.ActionSubtypeDto;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions;

/// <summary>
/// Maps game ruleset enums and foul subtypes onto their domain and DTO counterparts. Any member
/// without a case here throws instead of being silently dropped.
/// </summary>
internal static class GameRulesetTranslationExtensions
{
    /// <summary>
    /// Converts the ruleset possession handling into the domain enum. This is the inverse of
    /// ToGameRulesetPossessionHandling, so a value added to either enum needs a case in both
    /// switches.
    /// </summary>
    public static PossessionHandling ToDomain(this Basketball.Rulesets.Models.Games.PossessionHandling value) => value switch
    {
        Basketball.Rulesets.Models.Games.PossessionHandling.Fiba => PossessionHandling.Fiba,
        Basketball.Rulesets.Models.Games.PossessionHandling.Meltania => PossessionHandling.Meltania,
        Basketball.Rulesets.Models.Games.PossessionHandling.None => PossessionHandling.None,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Translates every foul subtype in the rule and keeps the input order. An empty rule yields an
    /// empty array. One unknown subtype throws and aborts the whole conversion.
    /// </summary>
    public static ActionSubtypeDto[] ToDtoActions(this Rule<FoulSubtype[]> foulSubTypes) =>
        foulSubTypes.Value.Select(s => s.ToDtoAction()).ToArray();

    /// <summary>
    /// One case per foul subtype. A subtype added to FoulSubtype without a line here reaches the
    /// default arm and throws ArgumentOutOfRangeException at runtime rather than at compile time.
    /// </summary>
    public static ActionSubtypeDto ToDtoAction(this FoulSubtype value) => value switch
        {
            FoulSubtype.Common                          => ActionSubtypeDto.Common,
            FoulSubtype.TechnicalBench                  => ActionSubtypeDto.TechnicalBench,
            FoulSubtype.TechnicalNonUnsportsmanlike     => ActionSubtypeDto.TechnicalNonUnsportsmanlike,
            FoulSubtype.TechnicalHead                   => ActionSubtypeDto.TechnicalHead,
            FoulSubtype.TechnicalCoachExclusion         => ActionSubtypeDto.TechnicalCoachExclusion,
            FoulSubtype.TechnicalCoach                  => ActionSubtypeDto.TechnicalCoach,
            FoulSubtype.TechnicalAssistantCoach         => ActionSubtypeDto.TechnicalAssistantCoach,
            FoulSubtype.TechnicalBenchPersonnel         => ActionSubtypeDto.TechnicalBenchPersonnel,
            FoulSubtype.TechnicalPlayer                 => ActionSubtypeDto.TechnicalPlayer,
            FoulSubtype.TechnicalTeamControl            => ActionSubtypeDto.TechnicalTeamControl,
            FoulSubtype.Unsportsmanlike                 => ActionSubtypeDto.Unsportsmanlike,
            FoulSubtype.UnsportsmanlikeOnBench          => ActionSubtypeDto.UnsportsmanlikeOnBench,
            FoulSubtype.MEM                             => ActionSubtypeDto.MEM,
            FoulSubtype.AudibleTime                     => ActionSubtypeDto.AudibleTime,
            FoulSubtype.BlockingOut                     => ActionSubtypeDto.BlockingOut,
            FoulSubtype.DelayDescription                => ActionSubtypeDto.DelayDescription,
            FoulSubtype.DelayPlayerReEntry              => ActionSubtypeDto.DelayPlayerReEntry,
            FoulSubtype.DelayPreGameWarmup              => ActionSubtypeDto.DelayPreGameWarmup,
            FoulSubtype.DelayPostGameDressing           => ActionSubtypeDto.DelayPostGameDressing,
            FoulSubtype.DelayPostGameAudio              => ActionSubtypeDto.DelayPostGameAudio,
            FoulSubtype.DelayPreGameBall                => ActionSubtypeDto.DelayPreGameBall,
            FoulSubtype.DelayPostGameShootaround        => ActionSubtypeDto.DelayPostGameShootaround,
            FoulSubtype.DelayTrainingWatch              => ActionSubtypeDto.EligibilityFoulInWarmup,
            FoulSubtype.DelayPreGameTape                => ActionSubtypeDto.DelayPreGameTape,
            FoulSubtype.DelayVarious                    => ActionSubtypeDto.DelayVarious,
            FoulSubtype.DoubleFoul                      => ActionSubtypeDto.DoubleFoul,
            FoulSubtype.EjectionFromGame                => ActionSubtypeDto.EjectionFromGame,
            FoulSubtype.EligibilityFoulInWarmup         => ActionSubtypeDto.EligibilityFoulInWarmup,
            FoulSubtype.EligibilityFoulInGame           => ActionSubtypeDto.EligibilityFoulInGame,
            FoulSubtype.FightingPartOne                 => ActionSubtypeDto.FightingPartOne,
            FoulSubtype.FightingPartTwo                 => ActionSubtypeDto.FightingPartTwo,
            FoulSubtype.FightingPartThree               => ActionSubtypeDto.FightingPartThree,
            FoulSubtype.FightingPartFour                => ActionSubtypeDto.FightingPartFour,
            FoulSubtype.FightingPartFive                => ActionSubtypeDto.FightingPartFive,
            FoulSubtype.FightingPartSix                 => ActionSubtypeDto.FightingPartSix,
            FoulSubtype.FightingPartSeven               => ActionSubtypeDto.FightingPartSeven,
            FoulSubtype.FightingPartEight               => ActionSubtypeDto.FightingPartEight,
            FoulSubtype.FightingPartNine                => ActionSubtypeDto.FightingPartNine,
            FoulSubtype.FightingPartTen                 => ActionSubtypeDto.FightingPartTen,
            FoulSubtype.LiveBallClear                   => ActionSubtypeDto.LiveBallClear,
            FoulSubtype.PossessionArrow                 => ActionSubtypeDto.PossessionArrow,
            FoulSubtype.PracticeGameEarlyStartOfPeriod  => ActionSubtypeDto.PracticeGameEarlyStartOfPeriod,
            FoulSubtype.SecondDelay                     => ActionSubtypeDto.SecondDelay,
            FoulSubtype.LocalOrganizingDefence          => ActionSubtypeDto.LocalOrganizingDefence,
            FoulSubtype.LocalOrganizingAttack           => ActionSubtypeDto.LocalOrganizingAttack,
            FoulSubtype.LocalOrganizingResiduals        => ActionSubtypeDto.LocalOrganizingResiduals,
            FoulSubtype.MisconductPartOne               => ActionSubtypeDto.MisconductPartOne,
            FoulSubtype.MisconductPartTwo               => ActionSubtypeDto.MisconductPartTwo,
            FoulSubtype.MisconductPartThree             => ActionSubtypeDto.MisconductPartThree,
            FoulSubtype.DelayPreGameOutOnCourt          => ActionSubtypeDto.DelayPreGameOutOnCourt,
            FoulSubtype.DelayPreGameSyncData            => ActionSubtypeDto.DelayPreGameSyncData,
            FoulSubtype.DelayCoachReportStats           => ActionSubtypeDto.DelayCoachReportStats,
            FoulSubtype.DelayBasketStands               => ActionSubtypeDto.DelayBasketStands,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
