/*
 * Recomputes the higher-sanction flag on player sanctions whenever a finished sanction action is
 * modified. Player sanctions are split by team and then grouped per player. Within each group, a
 * sanction is flagged when an earlier sanction in that group had a strictly higher outcome. Team
 * sanctions only have this flag cleared. Only actions for which TryUpdateFlag reports true are
 * returned. Whether the check is per set depends on the ruleset's per-set penalty reset setting.
 */
#region

using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

#endregion

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;

public class HigherSanctionWasGivenFlagger : IGameActionFlagger
{
    public FlagType FlaggerFlagType => FlagType.HigherSanctionWasGiven;

    public bool IsCurrentGamesetFlagger =>
        GameRuleset.Ruleset.Sanction.IsPlayerPenaltiesSanctionResetForEachSet;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
    {
        var result = new List<GameAction>();

        // Other action types and unfinished workflows yield an empty list, so no flags change.
        if (modifiedGameAction.Type != ActionType.Sanction || !modifiedGameAction.IsWorkflowFinished)
        {
            return result;
        }

        var sanctionActions = actions.OfType<SanctionAction>().ToList();
        var playerSanctions = sanctionActions.Filter(SanctionFor.Player);

        result.AddRange(FlagSanctionsForTeamPlayers(playerSanctions, TeamId.TeamOne));
        result.AddRange(FlagSanctionsForTeamPlayers(playerSanctions, TeamId.TeamTwo));

        var teamSanctions = sanctionActions.Filter(SanctionFor.Team);
        // Team sanctions never carry this flag, so any existing one is removed.
        var teamSanctionsToUnflag = teamSanctions.UnflagAlreadyFlaggedActions(FlaggerFlagType);
        result.AddRange(teamSanctionsToUnflag);

        return result;
    }

    private IEnumerable<GameAction> FlagSanctionsForTeamPlayers(IReadOnlyCollection<SanctionAction> sanctionActions,
        TeamId teamId)
    {
        var teamSanctions = sanctionActions.Filter(teamId);

        var result = new List<GameAction>();

        result.AddRange(HigherSanctionWasGivenForPlayer(teamSanctions));

        return result;
    }

    private List<GameAction> HigherSanctionWasGivenForPlayer(IReadOnlyCollection<SanctionAction> sanctions)
    {
        var result = new List<GameAction>();

        // With no sanctions for the team there are no groups and nothing changes.
        if (sanctions.Count == 0)
        {
            return result;
        }

        // Empty groups are dropped so that First() in the per-player step always has an element.
        var playersSanctions = sanctions.GroupByPlayers().Where(x => x.Count > 0);

        foreach (var playerSanctions in playersSanctions)
        {
            result.AddRange(FlagOrUnflagHigherPlayerSanctions(playerSanctions));
        }

        return result;
    }

    private IEnumerable<SanctionAction> FlagOrUnflagHigherPlayerSanctions(IReadOnlyCollection<SanctionAction> playerSanctions)
    {
        // lastOutcome is the highest outcome seen so far for this player. For example, outcomes
        // valued 2, 1, 3 in group order leave the first cleared, flag the second because 2 > 1,
        // and leave the third cleared while raising the maximum to 3.
        var lastOutcome = playerSanctions.First().SanctionOutcome;

        // The first sanction has nothing before it, so it is always unflagged.
        if (playerSanctions.First().TryUpdateFlag(false, FlaggerFlagType))
        {
            yield return playerSanctions.First();
        }

        foreach (var sanction in playerSanctions.Skip(1))
        {
            // Equal outcomes are not flagged; only a strictly higher earlier outcome is.
            if (sanction.TryUpdateFlag(lastOutcome > sanction.SanctionOutcome,
                    FlaggerFlagType))
            {
                yield return sanction;
            }

            if (lastOutcome < sanction.SanctionOutcome)
            {
                lastOutcome = sanction.SanctionOutcome;
            }
        }
    }
}
