/*
 * Flags warnings given to a team's players after a penalty has already been given within that
 * team, once a sanction action finishes. Each team's player sanctions are walked in order as one
 * sequence. A boolean records whether a penalty has appeared, and once set it stays set for the
 * rest of the loop. Every later warning is flagged, and every other sanction has the flag cleared.
 * Team-level sanctions always have this flag removed. The result holds only the actions for which
 * TryUpdateFlag reported true.
 */
#region

using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

#endregion

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;

public class PenaltySanctionWasGivenForTeamFlagger : IGameActionFlagger
{
    public FlagType FlaggerFlagType => FlagType.PenaltySanctionWasGivenForTeam;

    public bool IsCurrentGamesetFlagger =>
        GameRuleset.Ruleset.Sanction.IsPlayerPenaltiesSanctionResetForEachSet;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction,
        GameAction[] actions)
    {
        var result = new List<GameAction>();

        // Non-sanction actions and unfinished workflows return an empty list without touching any
        // flags.
        if (modifiedGameAction.Type != ActionType.Sanction || !modifiedGameAction.IsWorkflowFinished)
        {
            return result;
        }

        var sanctionActions = actions.OfType<SanctionAction>().ToList();
        var playerSanctions = sanctionActions.Filter(SanctionFor.Player);

        result.AddRange(FlagSanctionsForTeamPlayers(playerSanctions, TeamId.TeamOne));
        result.AddRange(FlagSanctionsForTeamPlayers(playerSanctions, TeamId.TeamTwo));

        var teamSanctions = sanctionActions.Filter(SanctionFor.Team);
        // Sanctions given to the team as a whole are outside this rule, so their flag is cleared.
        var teamSanctionsToUnflag = teamSanctions.UnflagAlreadyFlaggedActions(FlaggerFlagType);
        result.AddRange(teamSanctionsToUnflag);

        return result;
    }

    private IEnumerable<GameAction> FlagSanctionsForTeamPlayers(IReadOnlyCollection<SanctionAction> sanctionActions,
        TeamId teamId)
    {
        var teamSanctions = sanctionActions.Filter(teamId);

        var result = new List<GameAction>();

        result.AddRange(PenaltySanctionAlreadyGivenForTeam(teamSanctions));

        return result;
    }

    private List<GameAction> PenaltySanctionAlreadyGivenForTeam(
        IReadOnlyCollection<SanctionAction> sanctions)
    {
        // A team with no player sanctions contributes nothing.
        if (sanctions.Count == 0)
        {
            return [];
        }

        return GetPenaltyAlreadyGivenFlaggedActions(sanctions);
    }

    private List<GameAction> GetPenaltyAlreadyGivenFlaggedActions(IReadOnlyCollection<SanctionAction> sanctions)
    {
        // For example, the sequence Warning, Penalty, Warning leaves the first warning and the
        // penalty unflagged and flags the last warning. The penalty itself only sets this value.
        var penaltyAlreadyGiven = false;
        var result = new List<GameAction>();

        foreach (var sanction in sanctions)
        {
            // Outcomes other than Warning and Penalty, and warnings before any penalty, fall
            // through to the unflag step.
            switch (sanction.SanctionOutcome)
            {
                case SanctionOutcome.Warning:
                    // If the warning is already flagged, TryUpdateFlag returns false and the flag
                    // is kept as it is.
                    if (penaltyAlreadyGiven)
                    {
                        if (sanction.TryUpdateFlag(true, FlagType.PenaltySanctionWasGivenForTeam))
                        {
                            result.Add(sanction);
                        }

                        // Skips the unflag below so the flag stays.
                        continue;
                    }

                    break;
                case SanctionOutcome.Penalty:
                    if (!penaltyAlreadyGiven)
                    {
                        penaltyAlreadyGiven = true;
                    }

                    break;
            }

            // Reached by every sanction except warnings that follow a penalty, which leave the
            // loop through continue.
            if (sanction.TryUpdateFlag(false, FlagType.PenaltySanctionWasGivenForTeam))
            {
                result.Add(sanction);
            }
        }

        return result;
    }
}
