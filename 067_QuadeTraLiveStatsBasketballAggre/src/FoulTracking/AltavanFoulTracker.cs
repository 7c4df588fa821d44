/*
 * Decides whether one player must leave the game because of their fouls, picking a set of checks
 * by the Gender held in the base tracker. Each check first filters the team's fouls down to that
 * player. It then tests ejection conditions in a fixed order and returns the first that matches.
 * If none matches, it compares the player's foul count, skipping subtypes in the base's
 * FoulsNotCounted, against NumberOfAllowedPersonalFouls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class AltavanFoulTracker : FoulTrackerBase
{
    public AltavanFoulTracker(ISimplifiedFoulCalculator simplifiedFoulCalculator)
        : base(simplifiedFoulCalculator)
    {
    }

    /// <summary>
    /// Holds both unsportsmanlike subtypes, and every call to GetFoulsNotCounted returns this same
    /// array instance.
    /// </summary>
    private static readonly ActionSubtypeDto[] _notCountedFouls =
    [
        ActionSubtypeDto.PersonalFoulUnsportsmanlikeWithLossOfShooting,
        ActionSubtypeDto.PersonalFoulUnsportsmanlikeWithoutLossOfShooting
    ];

    public override ActionSubtypeDto[] GetFoulsNotCounted()
    {
        return _notCountedFouls;
    }

    public override EjectionReason FindEjectionReason(long playerId, Foul[] teamFouls)
    {
        // A gender other than men's or women's never produces an ejection.
        return Gender switch
        {
            GenderDto.Mens => RecalculateManFoulOut(playerId, teamFouls),
            GenderDto.Womens => RecalculateWomanFoulOut(playerId, teamFouls),
            _ => EjectionReason.None
        };
    }

    private EjectionReason RecalculateManFoulOut(long playerId, IReadOnlyCollection<Foul> teamFouls)
    {
        var playerFouls = teamFouls.Where(f=>f.PersonReference.IsPlayer(playerId)).ToArray();

        // A single type 2 flagrant foul, direct or indirect, ejects at once and outranks every
        // other reason.
        if (playerFouls.Any(f => f.Type.In(ActionSubtypeDto.FlagrantFoulType2, ActionSubtypeDto.IndirectFlagrantFoulType2)))
        {
            return EjectionReason.FlagrantTwo;
        }

        // The first matching rule wins, so a player with two 1A fouls and two 2B fouls is reported
        // under TwoARule, not OneAAndTwoBRule.
        if (Apply2ARule(playerFouls))
        {
            return EjectionReason.TwoARule;
        }

        if (Apply3BRule(playerFouls))
        {
            return EjectionReason.ThreeBRule;
        }

        if (Apply1AAnd2BRule(playerFouls))
        {
            return EjectionReason.OneAAndTwoBRule;
        }

        // Flagrant fouls that tripped no rule above still count here unless their subtype is
        // excluded. With a limit of 5, five counted fouls give MaxFoulCount because 5 < 5 is
        // false.
        return playerFouls.Count(foul => foul.Type.NotIn(FoulsNotCounted)) < NumberOfAllowedPersonalFouls
            ? EjectionReason.None
            : EjectionReason.MaxFoulCount;
    }

    private EjectionReason RecalculateWomanFoulOut(long playerId, IReadOnlyCollection<Foul> teamFouls)
    {
        var playerFouls = teamFouls.Where(f=>f.PersonReference.IsPlayer(playerId)).ToArray();

        // Two or more of these technical subtypes eject the player, whether or not the
        // personal-foul limit is reached.
        if (playerFouls.Count(f => f.Type.In(ActionSubtypeDto.TechnicalFoulAnyCoachAccompanyingOrBench,
                ActionSubtypeDto.TwoShotTechnicalFoulAnyCoachAccompanyingOrBench)) >= 2)
        {
            return EjectionReason.TwoPlayerTechnical;
        }

        if (playerFouls.Where(f=>f.Type.In(ActionSubtypeDto.DisqualifyingFoulFoulingOutPlayer, ActionSubtypeDto.DisqualifyingFoulPersonalFoul)).Any())
        {
            return EjectionReason.Disqualified;
        }

        // Two type 1A indirect flagrant fouls are reported as UnsportsmanlikeMaxCount here,
        // whereas the men's path reports the same pair as TwoARule.
        if (playerFouls.Where(f=>f is { Type: ActionSubtypeDto.IndirectFlagrantFoulType1A })
            .ToArray().Length >= 2)
        {
            return EjectionReason.UnsportsmanlikeMaxCount;
        }

        return playerFouls.Count(foul => foul.Type.NotIn(FoulsNotCounted)) < NumberOfAllowedPersonalFouls
            ? EjectionReason.None
            : EjectionReason.MaxFoulCount;
    }

    private static bool Apply1AAnd2BRule(IReadOnlyCollection<Foul> playerFouls)
    {
        IEnumerable<Foul> flagrant1A = playerFouls.Where(f => f.Type == ActionSubtypeDto.IndirectFlagrantFoulType1A);
        IEnumerable<Foul> flagrant2B = playerFouls.Where(f => f.Type == ActionSubtypeDto.IndirectFlagrantFoulType2B);

        // True only with at least one 1A foul and at least two 2B fouls. For example, one 1A and
        // two 2B match; by this point the caller has already ruled out two 1A and three 2B.
        return flagrant1A.Any() && flagrant2B.Count() >= 2;
    }

    private static bool Apply2ARule(IEnumerable<Foul> playerFouls)
    {
        return playerFouls.Count(f => f.Type ==ActionSubtypeDto.IndirectFlagrantFoulType1A) >= 2;
    }

    private static bool Apply3BRule(IEnumerable<Foul> playerFouls)
    {
        return playerFouls.Count(f => f.Type == ActionSubtypeDto.IndirectFlagrantFoulType2B) >= 3;
    }
}
