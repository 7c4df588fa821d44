/*
 * Holds ten include flags for play-by-play filtering and turns them into a list of predicates over
 * game actions. Each set flag adds one predicate that matches one kind or outcome of action. Jump
 * balls are always added as predicates. The two factory methods give the common presets, and the
 * two computed properties detect exactly those presets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using Timeout = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.Timeout;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

public class PlayByPlayFilterModel
{
    public bool IncludeMadeFreeThrows { get; set; }
    public bool IncludeMissedFreeThrows { get; set; }
    public bool IncludeMadeTwoPointers { get; set; }
    public bool IncludeMissedTwoPointers { get; set; }
    public bool IncludeMadeThreePointers { get; set; }
    public bool IncludeMissedThreePointers { get; set; }
    public bool IncludeSubstitutions { get; set; }
    public bool IncludeFouls { get; set; }
    public bool IncludeTurnovers { get; set; }
    public bool IncludeTimeOuts { get; set; }

    /// <summary>
    /// True only when exactly the three made-shot flags are set and the other seven are clear,
    /// which is the state ScoringActions() builds.
    /// </summary>
    public bool OnlyScoringActions =>
        IncludeMadeFreeThrows && IncludeMadeThreePointers && IncludeMadeTwoPointers &&
        !IncludeMissedFreeThrows && !IncludeMissedThreePointers && !IncludeMissedTwoPointers &&
        !IncludeSubstitutions && !IncludeFouls && !IncludeTurnovers && !IncludeTimeOuts;

    /// <summary>
    /// True only when all ten flags are set, which is the state Full() builds.
    /// </summary>
    public bool IsFull => IncludeMadeFreeThrows && IncludeMissedFreeThrows && IncludeMadeTwoPointers &&
                          IncludeMissedTwoPointers && IncludeMadeThreePointers && IncludeMissedThreePointers &&
                          IncludeSubstitutions && IncludeFouls && IncludeTurnovers && IncludeTimeOuts;

    /// <summary>
    /// The flags not named here stay false by default.
    /// </summary>
    public static PlayByPlayFilterModel ScoringActions()
    {
        return new PlayByPlayFilterModel
        {
            IncludeMadeFreeThrows = true,
            IncludeMadeThreePointers = true,
            IncludeMadeTwoPointers = true
        };
    }

    public static PlayByPlayFilterModel Full()
    {
        return new PlayByPlayFilterModel
        {
            IncludeMadeFreeThrows = true,
            IncludeSubstitutions = true,
            IncludeMadeTwoPointers = true,
            IncludeMissedFreeThrows = true,
            IncludeTurnovers = true,
            IncludeMadeThreePointers = true,
            IncludeFouls = true,
            IncludeMissedThreePointers = true,
            IncludeMissedTwoPointers = true,
            IncludeTimeOuts = true
        };
    }

    /// <summary>
    /// Shot predicates check both the type and the outcome. A made two-pointer matches only the
    /// FieldGoal predicate with TwoPoints and Succeeded true.
    /// </summary>
    public Func<GameAction, bool>[] GetFilters()
    {
        List<Func<GameAction, bool>> f = new List<Func<GameAction, bool>>();

        if (IncludeMadeFreeThrows)
        {
            f.Add(ga => ga is FreeThrow {Succeeded: true});
        }

        if (IncludeMissedFreeThrows)
        {
            f.Add(ga => ga is FreeThrow {Succeeded: false});
        }

        if (IncludeMadeTwoPointers)
        {
            f.Add(ga => ga is FieldGoal {GoalType: FieldGoalType.TwoPoints, Succeeded: true});
        }

        if (IncludeMissedTwoPointers)
        {
            f.Add(ga => ga is FieldGoal {GoalType: FieldGoalType.TwoPoints, Succeeded: false});
        }

        if (IncludeMadeThreePointers)
        {
            f.Add(ga => ga is FieldGoal {GoalType: FieldGoalType.ThreePoints, Succeeded: true});
        }

        if (IncludeMissedThreePointers)
        {
            f.Add(ga => ga is FieldGoal {GoalType: FieldGoalType.ThreePoints, Succeeded: false});
        }

        if (IncludeSubstitutions)
        {
            f.Add(ga => ga is Substitution);
        }

        if (IncludeFouls)
        {
            f.Add(ga => ga is Foul);
        }

        if (IncludeTurnovers)
        {
            f.Add(ga => ga is Turnover);
        }

        if (IncludeTimeOuts)
        {
            f.Add(ga => ga is Timeout);
        }

        // always include
        f.Add(ga => ga is JumpBall);
        // Because of these two lines, a model with every flag false still returns two predicates.
        f.Add(ga => ga is JumpBallSituation);

        return f.ToArray();
    }
}
