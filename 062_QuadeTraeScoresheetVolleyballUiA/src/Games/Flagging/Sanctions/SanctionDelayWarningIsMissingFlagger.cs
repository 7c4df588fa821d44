/*
 * Recomputes the delay-warning-missing flag across all sanctions whenever a finished sanction
 * workflow changes. Team sanctions are split by team. Each team's delay sanctions are flagged or
 * unflagged depending on where its first delay warning falls, and its improper-request sanctions
 * are cleared of this flag, as are player sanctions. The results of the helper calls are collected
 * and returned, and nothing is returned for other action types or unfinished workflows. Whether
 * this runs per set follows the ruleset's delay-sanction reset setting.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;

public class SanctionDelayWarningIsMissingFlagger : IGameActionFlagger
{
    public FlagType FlaggerFlagType => FlagType.SanctionDelayWarningIsMissing;
    
    public bool IsCurrentGamesetFlagger => GameRuleset.Ruleset.Sanction.IsDelaySanctionResetForEachSet;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
    {
        var flaggedActions = new List<GameAction>();
        
        if (modifiedGameAction.Type != ActionType.Sanction || !modifiedGameAction.IsWorkflowFinished)
        {
            return flaggedActions;
        }

        // The whole action array is evaluated again, not only the modified action, so earlier
        // sanctions can gain or lose the flag too.
        var sanctions = actions.OfType<SanctionAction>().ToList();
        var teamSanctions = sanctions.Filter(SanctionFor.Team);
        
        flaggedActions.AddRange(FlagSanctionsForTeam(teamSanctions, TeamId.TeamOne));
        flaggedActions.AddRange(FlagSanctionsForTeam(teamSanctions, TeamId.TeamTwo));
        
        var playerSanctions = sanctions.Filter(SanctionFor.Player);
        flaggedActions.AddRange(playerSanctions.UnflagAlreadyFlaggedActions(FlaggerFlagType));
        
        return flaggedActions;
    }

    private IEnumerable<GameAction> FlagSanctionsForTeam(IEnumerable<SanctionAction> sanctionActions, TeamId teamId)
    {
        var teamSanctions = sanctionActions.Filter(teamId);
        var flaggedActions = new List<GameAction>();
        
        flaggedActions.AddRange(SanctionDelayWarningIsMissingForTeam(teamSanctions));
        flaggedActions.AddRange(teamSanctions.Filter(SanctionType.ImproperRequest).UnflagAlreadyFlaggedActions(FlaggerFlagType));
        
        return flaggedActions;
    }

    private List<GameAction> SanctionDelayWarningIsMissingForTeam(IReadOnlyCollection<SanctionAction> sanctions)
    {
        var flaggedActions = new List<GameAction>();
        var delaySanctions = sanctions.Filter(SanctionType.Delay);
        if (delaySanctions.Count == 0)
            return flaggedActions;

        // Which warning counts as first follows the order in which the delay sanctions are listed.
        var firstDelayWarning = delaySanctions.FirstOrDefault(x => x.SanctionOutcome == SanctionOutcome.Warning);

        if (firstDelayWarning != null)
        {
            var indexOfFirstDelayWarning = delaySanctions.IndexOf(firstDelayWarning);
            // Take stops before the warning and Skip starts at it, so the warning itself lands in
            // the second list. For delays [Penalty, Warning, Penalty] the index is 1, giving
            // [Penalty] and [Warning, Penalty].
            var delaySanctionsUntilFirstDelayWarning = delaySanctions.Take(indexOfFirstDelayWarning).ToList();
            var delaySanctionsAfterFirstDelayWarning = delaySanctions.Skip(indexOfFirstDelayWarning).ToList();

            // Before first delay warning: flag every delay sanction
            flaggedActions.AddRange(delaySanctionsUntilFirstDelayWarning.UnflagNAndFlagOthers(FlaggerFlagType));
            
            // From first delay warning on: unflag every delay sanction
            flaggedActions.AddRange(delaySanctionsAfterFirstDelayWarning.UnflagAlreadyFlaggedActions(FlaggerFlagType));
        }
        else 
        {
            // If there is no delay warning: flag every delay sanction
            flaggedActions.AddRange(delaySanctions.UnflagNAndFlagOthers(FlaggerFlagType));
        }
        
        return flaggedActions;
    }
}
