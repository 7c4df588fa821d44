/*
 * Keeps a running per-team count of substitutions through the current set's substitution, sanction
 * and medical assistance actions, in their given order. Each substitution or sanction that pushes
 * its team's count above the ruleset's per-set limit is flagged. Medical assistance only adds to
 * the counts, and a sanction counts as one substitution only when it brings a player in. The work
 * is lazy: flags change only as the result is enumerated, and only actions whose flag changed are
 * yielded.
 */
using System.Collections.Generic;
using System.Linq;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;

public class SubstitutionCountExceededFlagger : IGameActionFlagger
{
    public FlagType FlaggerFlagType => FlagType.SubstitutionCountExceeded;

    public bool IsCurrentGamesetFlagger => true;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction,
        GameAction[] actions)
    {
        var actionTypes = new[] { ActionType.MedicalAssistance, ActionType.Sanction, ActionType.Substitution };
        // Nothing is checked unless the ruleset enables substitutions and the modified action is
        // one of the three types that affect the count.
        if (Ruleset.Substitution.AreSubstitutionsEnabled &&
            modifiedGameAction.Type.In(actionTypes))
        {
            if (!modifiedGameAction.IsWorkflowFinished)
                yield break;

            var fullActions = actions
                .Where(x => x.Type.In(actionTypes))
                .ToList();

            // The count starts at zero on each call, so every action is re-judged against the
            // total of all earlier ones.
            var substitutionCount = new SubstitutionCount();
            foreach (var action in fullActions)
            {
                var hasBeenUpdated = false;
                switch (action)
                {
                    case SubstitutionAction substitution :
                        hasBeenUpdated = HandleSubstitution(substitution, substitutionCount);
                        break;
                    case SanctionAction sanction :
                        hasBeenUpdated = IsHandledSanctionUpdated(sanction, substitutionCount);
                        break;
                    case MedicalTimeoutAction medicalTimeoutAction :
                        hasBeenUpdated = HandledMedicalAssistanceUpdated(medicalTimeoutAction, substitutionCount);
                        break;
                }

                if (hasBeenUpdated)
                    yield return action;
            }
        }
    }

    private bool HandleSubstitution(SubstitutionAction substitution, SubstitutionCount substitutionCount)
    {
        var flagged = false;
        if (substitution.TeamOneSubstitutionsMade > 0)
        {
            substitutionCount.TeamOneSubstitutionCount += substitution.TeamOneSubstitutionsMade;
            // The flag compares the running total, not this action alone: with a limit of 6, a
            // team at 4 that makes 3 here reaches 7 and is flagged.
            var isFlagged = substitutionCount.TeamOneSubstitutionCount > Ruleset.Substitution.SubstitutionsAllowedPerSet;
            flagged = substitution.TryUpdateFlag(isFlagged, FlaggerFlagType);
        }

        if (substitution.TeamTwoSubstitutionsMade > 0)
        {
            substitutionCount.TeamTwoSubstitutionCount += substitution.TeamTwoSubstitutionsMade;
            var isFlagged = substitutionCount.TeamTwoSubstitutionCount > Ruleset.Substitution.SubstitutionsAllowedPerSet;
            flagged = flagged || substitution.TryUpdateFlag(isFlagged, FlaggerFlagType);
        }

        return flagged;
    }

    private bool IsHandledSanctionUpdated(SanctionAction sanction, SubstitutionCount substitutionCount)
    {
        // A sanction that brings no player in does not count; its flag is only cleared if set, and
        // it reports a change only then.
        if (sanction.SubstitutedInPlayerId == null)
        {
            var currentlyFlagged = sanction.Flags
                .Select(x => x.FlagType)
                .Contains(FlaggerFlagType);
            return currentlyFlagged && sanction.TryUpdateFlag(false, FlaggerFlagType);
        }

        bool isAboveSubstitutionLimit;
        // Any team other than team one is counted as team two.
        if (sanction.SanctionedTeamId == TeamId.TeamOne)
        {
            substitutionCount.TeamOneSubstitutionCount += 1;
            isAboveSubstitutionLimit = substitutionCount.TeamOneSubstitutionCount >
                                       Ruleset.Substitution.SubstitutionsAllowedPerSet;
        }
        else
        {
            substitutionCount.TeamTwoSubstitutionCount += 1;
            isAboveSubstitutionLimit = substitutionCount.TeamTwoSubstitutionCount >
                                       Ruleset.Substitution.SubstitutionsAllowedPerSet;
        }

        return sanction.TryUpdateFlag(isAboveSubstitutionLimit, FlaggerFlagType);
    }

    private bool HandledMedicalAssistanceUpdated(MedicalTimeoutAction medicalTimeoutAction,
        SubstitutionCount substitutionCount)
    {
        // These substitutions raise the totals seen by later actions, but the medical timeout
        // action itself is never flagged.
        substitutionCount.TeamOneSubstitutionCount += medicalTimeoutAction.TeamOneSubstitutionsMade;
        substitutionCount.TeamTwoSubstitutionCount += medicalTimeoutAction.TeamTwoSubstitutionsMade;

        return false;
    }
}

/// <summary>
/// Running totals shared by the handlers during one pass over the actions.
/// </summary>
public class SubstitutionCount
{
    public int TeamOneSubstitutionCount { get; set; }

    public int TeamTwoSubstitutionCount { get; set; }
}
