/*
 * Checks each player action of the current set, from the first lineup onward, against the court
 * state left by the action before it. It sets or clears three flags on that action: a player
 * required on court who is not there, a player required on the bench who is already on court, and
 * a player required on the bench who has an expulsion or disqualification recorded.
 * UpdateGameActionFlags replays the actions in order, carrying the court state forward and
 * building the sanction list as it goes. TryUpdatePlayerActionFlags judges one action at a time.
 * Only actions whose flags changed are returned.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;

public class PlayerOnCourtFlagger : IGameActionFlagger
{
    public bool IsCurrentGamesetFlagger => true;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction,
        GameAction[] actions)
    {
        var changedActions = new List<GameAction>();
        // Any other modified action, or one whose workflow is still open, leaves every flag as it
        // is and returns an empty list.
        if (modifiedGameAction is IPlayerGameAction && modifiedGameAction.IsWorkflowFinished)
        {
            var fullActions = actions.Where(x => x is IPlayerGameAction).ToList();
            var lineupAction = fullActions.FirstOrDefault(x => x.Type == ActionType.Lineup);
            // Without a lineup there is no starting court state, so nothing is checked.
            if (lineupAction == null) return changedActions;

            var courtState = lineupAction.CourtState;
            var sanctionedPlayers = new List<PlayerWithSanctions>();
            var lineupActionIndex = fullActions.IndexOf(lineupAction);
            // The lineup itself is checked first against its own court state; each later action is
            // checked against the state recorded on the action before it, which is set at the end
            // of the loop.
            var orderedFullActions = fullActions.Skip(lineupActionIndex);

            foreach (var action in orderedFullActions)
            {
                var hasChanged = TryUpdatePlayerActionFlags(courtState, action, sanctionedPlayers);

                if (hasChanged) changedActions.Add(action);
                courtState = action.CourtState;
            }
        }

        return changedActions;
    }

    private bool TryUpdatePlayerActionFlags(CourtState courtState, GameAction action,
        List<PlayerWithSanctions> sanctionedPlayers)
    {
        var players = ((IPlayerGameAction)action).GetPlayers();
        var teamOnePlayersOnCourt =
            courtState.TeamOneState.PlayersOnCourt.Select(x => x.PlayerId).ToList();
        var teamTwoPlayersOnCourt =
            courtState.TeamTwoState.PlayersOnCourt.Select(x => x.PlayerId).ToList();

        var playerNotOnCourt = false;
        var playerAlreadyOnCourt = false;
        var sanctionedPlayerOnCourt = false;

        // The action's own sanction is recorded before its players are checked, so a player
        // expelled or disqualified by this very action already counts as sanctioned here.
        if (action.Type == ActionType.Sanction)
            UpdateCurrentPlayerSanctions((SanctionAction)action, sanctionedPlayers);

        foreach (var player in players)
        {
            var playerCurrentlyOnCourt = teamOnePlayersOnCourt.Contains(player.Id) ||
                                         teamTwoPlayersOnCourt.Contains(player.Id);

            // Each player can raise at most one of these two flags, chosen by the status the
            // action requires of them.
            if (player.RequiredStatus == RequiredPlayerStatus.OnCourt && !playerCurrentlyOnCourt)
                playerNotOnCourt = true;
            else if (player.RequiredStatus == RequiredPlayerStatus.OnBench && playerCurrentlyOnCourt)
                playerAlreadyOnCourt = true;

            var isSanctioned = IsSanctioned(
                sanctionedPlayers.FirstOrDefault(x => x.Id == player.Id));
            if (player.RequiredStatus == RequiredPlayerStatus.OnBench && isSanctioned)
                sanctionedPlayerOnCourt = true;
        }

        var hasPlayerNotOnCourtChanged =
            action.TryUpdateFlag(playerNotOnCourt, FlagType.PlayerNotOnCourt);
        var hasPlayerAlreadyOnCourtChanged =
            action.TryUpdateFlag(playerAlreadyOnCourt, FlagType.PlayerAlreadyOnCourt);
        var hasSanctionedPlayerOnCourtChanged =
            action.TryUpdateFlag(sanctionedPlayerOnCourt, FlagType.SanctionedPlayerOnCourt);

        return hasPlayerNotOnCourtChanged || hasPlayerAlreadyOnCourtChanged ||
               hasSanctionedPlayerOnCourtChanged;
    }

    /// <summary>
    /// A player with no entry, or with only other outcomes, is not sanctioned.
    /// </summary>
    private static bool IsSanctioned(PlayerWithSanctions currentPlayerSanctions)
    {
        return currentPlayerSanctions != null && (
            currentPlayerSanctions.Sanctions.Contains(SanctionOutcome.Expulsion) ||
            currentPlayerSanctions.Sanctions.Contains(SanctionOutcome.Disqualification));
    }

    /// <summary>
    /// Sanctions without a player id are ignored; the first sanction for a player adds their entry,
    /// and each later one appends its outcome, repeats included.
    /// </summary>
    private static void UpdateCurrentPlayerSanctions(SanctionAction sanction,
        List<PlayerWithSanctions> sanctionedPlayers)
    {
        if (!sanction.SanctionedPlayerId.HasValue)
            return;

        var playerSanctions =
            sanctionedPlayers.FirstOrDefault(x => x.Id == sanction.SanctionedPlayerId);
        if (playerSanctions == null)
        {
            playerSanctions = new PlayerWithSanctions()
            {
                Id = sanction.SanctionedPlayerId.Value,
                Sanctions = new List<SanctionOutcome?>()
            };
            sanctionedPlayers.Add(playerSanctions);
        }

        playerSanctions.Sanctions.Add(sanction.SanctionOutcome);
    }
}

public class PlayerWithSanctions
{
    public long Id { get; set; }
    public List<SanctionOutcome?> Sanctions { get; set; }
}
