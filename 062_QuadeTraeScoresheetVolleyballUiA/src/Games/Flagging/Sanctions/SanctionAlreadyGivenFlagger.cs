/*
 * Recomputes the SanctionAlreadyGiven flag over the whole action log whenever a sanction action
 * finishes its workflow. Sanctions are split into team-level and player-level ones, and each of
 * those into the two teams. Groups of warnings, expulsions and disqualifications go to
 * UnflagNAndFlagOthers with a count of 1, while penalties go to UnflagAlreadyFlaggedActions. The
 * ruleset's per-set reset switches decide whether warnings are limited to the modified action's
 * gameset. Every action these calls report as changed is gathered and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.LiveStats.Core;
using GameRuleset = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;

public class SanctionAlreadyGivenFlagger : IGameActionFlagger
{
    public FlagType FlaggerFlagType => FlagType.SanctionAlreadyGiven;
    public bool IsCurrentGamesetFlagger => false;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
    {
        var changedActions = new List<GameAction>();

        // Only a finished sanction triggers recomputation. Any other action gets an empty list
        // back, so callers see no changes.
        if (modifiedGameAction.Type != ActionType.Sanction || !modifiedGameAction.IsWorkflowFinished)
        {
            return changedActions;
        }

        // The whole log is scanned, not just the modified action, so flags on earlier sanctions
        // can be reassigned.
        var sanctions = actions.OfType<SanctionAction>().ToList();

        var sanctionsForTeams = sanctions.Filter(SanctionFor.Team);
        // Both teams are processed even if only one was sanctioned. Each team's sanctions are
        // handled apart, so a TeamTwo warning never counts against TeamOne.
        changedActions.AddRange(FlagSanctionsForTeam(sanctionsForTeams, TeamId.TeamOne, modifiedGameAction.GamesetNumber));
        changedActions.AddRange(FlagSanctionsForTeam(sanctionsForTeams, TeamId.TeamTwo, modifiedGameAction.GamesetNumber));

        var sanctionsForPlayers = sanctions.Filter(SanctionFor.Player);
        changedActions.AddRange(FlagSanctionsForTeamPlayers(sanctionsForPlayers, TeamId.TeamOne, modifiedGameAction.GamesetNumber));
        changedActions.AddRange(FlagSanctionsForTeamPlayers(sanctionsForPlayers, TeamId.TeamTwo, modifiedGameAction.GamesetNumber));

        return changedActions;
    }

    private IEnumerable<GameAction> FlagSanctionsForTeam(IEnumerable<SanctionAction> sanctionActions, TeamId teamId, int modifiedGameActionGameset)
    {
        var sanctions = sanctionActions.Filter(teamId);

        var changedActions = new List<GameAction>();

        changedActions.AddRange(SanctionAlreadyGivenForTeam(sanctions, modifiedGameActionGameset));

        return changedActions;
    }

    private IEnumerable<GameAction> FlagSanctionsForTeamPlayers(IEnumerable<SanctionAction> sanctionActions, TeamId teamId, int modifiedGameActionGameset)
    {
        var sanctions = sanctionActions.Filter(teamId);

        var changedActions = new List<GameAction>();

        changedActions.AddRange(SanctionAlreadyGivenForPlayer(sanctions, modifiedGameActionGameset));

        return changedActions;
    }

    private IEnumerable<GameAction> SanctionAlreadyGivenForTeam(IReadOnlyCollection<SanctionAction> sanctions, int modifiedGameActionGameset)
    {
        var changedActions = new List<GameAction>();

        // A team with no team-level sanctions skips the ruleset lookups.
        if (sanctions.Count == 0)
        {
            return changedActions;
        }

        var sanctionActions = sanctions.Filter(SanctionOutcome.Warning);

        // Sanctions related to Delay and ImproperRequest need to take into account whether 'Reset Sanctions For Each Set' is set to on or not,
        // in case it is, only the warnings of the gameset 'modifiedGameActionGameset' are taken into account
        var validDelayWarningSanctions = GameRuleset.Ruleset.Sanction.IsDelaySanctionResetForEachSet
            ? sanctionActions.Filter(modifiedGameActionGameset)
            : sanctionActions;
        // Delay and improper-request warnings form separate groups, so one warning of each type
        // per team is handled independently.
        changedActions.AddRange(validDelayWarningSanctions.Filter(SanctionType.Delay).UnflagNAndFlagOthers(FlaggerFlagType, 1));

        var validImproperRequestWarningSanctions = GameRuleset.Ruleset.Sanction.IsImproperRequestSanctionResetForEachSet
            ? sanctionActions.Filter(modifiedGameActionGameset)
            : sanctionActions;
        changedActions.AddRange(validImproperRequestWarningSanctions.Filter(SanctionType.ImproperRequest).UnflagNAndFlagOthers(FlaggerFlagType, 1));

        // Penalties only pass through UnflagAlreadyFlaggedActions. They are taken from the team's
        // full list, whatever the gameset or reset setting.
        changedActions.AddRange(sanctions.Filter(SanctionOutcome.Penalty).UnflagAlreadyFlaggedActions(FlaggerFlagType));

        return changedActions;
    }

    private List<GameAction> SanctionAlreadyGivenForPlayer(IReadOnlyCollection<SanctionAction> sanctions, int modifiedGameActionGameset)
    {
        var changedActions = new List<GameAction>();

        if (sanctions.Count == 0)
        {
            return changedActions;
        }

        // Player warnings are pooled across the whole team, not per player. With the reset switch
        // on, only warnings in the modified action's gameset are passed on.
        var playerWarningActions = GameRuleset.Ruleset.Sanction.IsPlayerWarningSanctionResetForEachSet
            ? sanctions.Filter(modifiedGameActionGameset).Filter(SanctionOutcome.Warning)
            : sanctions.Filter(SanctionOutcome.Warning);
        changedActions.AddRange(playerWarningActions.UnflagNAndFlagOthers(FlaggerFlagType, 1));

        // Expulsions are limited to the modified action's gameset, while disqualifications are
        // checked across all sets, each per player.
        foreach (var playerActions in sanctions.GroupByPlayers().Where(x => x.Count > 0))
        {
            changedActions.AddRange(
                playerActions
                    .Filter(SanctionOutcome.Expulsion)
                    .Filter(modifiedGameActionGameset)
                    .UnflagNAndFlagOthers(FlaggerFlagType, 1)
            );
            changedActions.AddRange(playerActions.Filter(SanctionOutcome.Disqualification).UnflagNAndFlagOthers(FlaggerFlagType, 1));
        }

        // As for teams, player penalties only pass through UnflagAlreadyFlaggedActions, drawn from
        // the team's full player-sanction list.
        changedActions.AddRange(sanctions.Filter(SanctionOutcome.Penalty).UnflagAlreadyFlaggedActions(FlaggerFlagType));

        return changedActions;
    }
}
