/*
 * Recomputes the penalty-limit flag over all sanctions whenever a finished sanction workflow
 * changes. Player sanctions are handled per team: warnings, expulsions and disqualifications are
 * cleared of this flag, and penalties are grouped per player and passed on with a count capped by
 * the ruleset's red-card maximum. Team sanctions are cleared of this flag. Whether this runs per
 * set follows the ruleset's player-penalty reset setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;

public class SanctionPenaltyLimitExceededFlagger : IGameActionFlagger
{
    public FlagType FlaggerFlagType => FlagType.SanctionPenaltyLimitExceeded;
    
    public bool IsCurrentGamesetFlagger => GameRuleset.Ruleset.Sanction.IsPlayerPenaltiesSanctionResetForEachSet;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
    {
        var flaggedActions = new List<GameAction>();
        
        if (modifiedGameAction.Type != ActionType.Sanction || !modifiedGameAction.IsWorkflowFinished)
        {
            return flaggedActions;
        }

        var sanctions = actions.OfType<SanctionAction>().ToList();
        var playerSanctions = sanctions.Filter(SanctionFor.Player);
        
        flaggedActions.AddRange(FlagSanctionsForTeamPlayers(playerSanctions, TeamId.TeamOne));
        flaggedActions.AddRange(FlagSanctionsForTeamPlayers(playerSanctions, TeamId.TeamTwo));
        
        var teamSanctions = sanctions.Filter(SanctionFor.Team);
        flaggedActions.AddRange(teamSanctions.UnflagAlreadyFlaggedActions(FlaggerFlagType));
        
        return flaggedActions;
    }

    private IEnumerable<GameAction> FlagSanctionsForTeamPlayers(IEnumerable<SanctionAction> sanctionActions, TeamId teamId)
    {
        var teamSanctions = sanctionActions.Filter(teamId);
        var flaggedActions = new List<GameAction>();
        
        flaggedActions.AddRange(SanctionPenaltyLimitExceededForPlayer(teamSanctions));
        
        return flaggedActions;
    }

    private IEnumerable<GameAction> SanctionPenaltyLimitExceededForPlayer(IReadOnlyCollection<SanctionAction> sanctions)
    {
        var flaggedActions = new List<GameAction>();
        // A team with no player sanctions contributes nothing, and the ruleset is not read.
        if (sanctions.Count == 0)
        {
            return flaggedActions;
        }
        
        // The ruleset value is read on each call, so a changed ruleset takes effect at the next
        // recomputation.
        var maximumNumberOfPlayersWithRedCards = GameRuleset.Ruleset.Sanction.MaxNumberOfRedCards;
        
        flaggedActions.AddRange(sanctions.Filter(SanctionOutcome.Warning, SanctionOutcome.Expulsion, SanctionOutcome.Disqualification).UnflagAlreadyFlaggedActions(FlaggerFlagType));
        
        foreach (var playerSanctions in sanctions.Filter(SanctionOutcome.Penalty).GroupByPlayers().Where(x => x.Count > 0))
        {
            // The cap applies per player. With a maximum of 2, a player with 3 penalties gives
            // Min(3, 2) = 2 and one with a single penalty gives 1, and that number is the count
            // handed to UnflagNAndFlagOthers.
            var numberOfSanctionActionsToFlag = Math.Min(playerSanctions.Count, maximumNumberOfPlayersWithRedCards);
            flaggedActions.AddRange(playerSanctions.UnflagNAndFlagOthers(FlaggerFlagType, numberOfSanctionActionsToFlag));
        }
        
        return flaggedActions;
    }
}
