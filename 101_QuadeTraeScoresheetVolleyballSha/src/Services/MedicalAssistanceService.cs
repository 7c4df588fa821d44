/*
 * Keeps the injured, recovered and interruption-used flags of players in a fixture's shared setup
 * consistent with medical timeouts and other recoverable actions as substitutions, deletions and
 * interruption updates arrive. Each public method looks up the fixture's shared value through the
 * aggregator, edits the action's Injuries or RecoveredPlayers lists and the matching Player flags,
 * then usually raises a team-players-updated event carrying both team lists and the
 * rebootstrapping flag. Medical timeout edits branch on whether injured players are confirmed:
 * before confirmation a substitution adds or removes an injury, after confirmation it sets or
 * clears the incoming player and toggles recovery. Private helpers return true only when they
 * changed something, so callers can skip the event.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;

using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public class MedicalAssistanceService
{
    /// <summary>
    /// The only state the service holds; all fixture data is fetched from it per call by fixture
    /// id.
    /// </summary>
    private readonly Actions.Interfaces.ISharedActionAggregator _sharedActionAggregator;

    public MedicalAssistanceService(Actions.Interfaces.ISharedActionAggregator sharedActionAggregator)
    {
        _sharedActionAggregator = sharedActionAggregator;
    }

    /// <summary>
    /// Marks the substituted-in player as recovered and no longer injured. The event is raised only
    /// when the helper reports a change. For example, an injured player not yet in RecoveredPlayers
    /// is added and the event fires, while a second identical call returns false and raises
    /// nothing.
    /// </summary>
    public void UpdateRecoveredPlayer(
        VolleyballEvent @event, 
        IPlayerRecoverableAction action,
        TeamPlayer subIn)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

        var player = sharedValue.Setup.GetPlayer(subIn);

        if (UpdateAddedSubstitutedPlayerInForInjuredPlayer(player, action, subIn))
        {
            _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
                @event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers, false);
        }
    }

    /// <summary>
    /// Reverses UpdateRecoveredPlayer: a recovered, non-injured player leaving again loses recovery
    /// and is flagged injured, with the event raised only on that change.
    /// </summary>
    public void UpdateRemovedRecoveredPlayer(
        VolleyballEvent @event,
        IPlayerRecoverableAction action,
        TeamPlayer subOut)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

        var player = sharedValue.Setup.GetPlayer(subOut);

        if (UpdateStatusForRemovedSubstitutedInPlayer(player, action, subOut))
        {
            _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
                @event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers, false);
        }
    }

    /// <summary>
    /// Before confirmation the outgoing player becomes a new injury entry and is flagged injured.
    /// After confirmation, substituting out undoes the incoming player on the matching injury entry
    /// and withdraws that player's recovery. No event is raised here; the edited action is
    /// returned.
    /// </summary>
    public MedicalAssistanceAction UpdateSubstitutedOut(
        string fixtureId, Guid actionId, SubstitutionPlayer subOut)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);

        var action = sharedValue.ActionLog.GetGameAction<MedicalTimeoutAction>(actionId);
        var player = sharedValue.Setup.GetPlayer(subOut.TeamPlayer);

        // not-yet-confirmed-yet => before confirm
        // confirmed => after confirm
        // remove substitute-out when already confirmed
        if (!action.AreInjuredPlayersConfirmed)
        {
            AddInjuredPlayer(action, subOut);

            UpdateInjuredPlayerStatus(player);
        }
        else
        {
            RemoveSubstitutedPlayerInForInjuredPlayer(action, subOut);

            UpdateStatusForRemovedSubstitutedInPlayer(player, action, subOut.TeamPlayer);
        }

        return action;
    }

    /// <summary>
    /// Mirror of UpdateSubstitutedOut for the incoming side, keyed by the substitution item id.
    /// </summary>
    public MedicalAssistanceAction UpdateSubstitutedIn(
        string fixtureId, Guid actionId, SubstitutionPlayer subIn)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);

        var action = sharedValue.ActionLog.GetGameAction<MedicalTimeoutAction>(actionId);
        // First throws InvalidOperationException when no injury entry carries this id, so the
        // entry must already exist, normally created by AddInjuredPlayer.
        var substitutionItem = action.Injuries.First(x => x.Id == subIn.SubstitutionItemId);
        var player = sharedValue.Setup.GetPlayer(subIn.TeamPlayer);

        // not-yet-confirmed-yet => before confirm
        // confirmed => after confirm
        // remove substitute-in player when NOT confirmed
        if (!action.AreInjuredPlayersConfirmed)
        {
            // Before confirmation, a substitute-in cancels the injury entry itself rather than
            // recording a replacement.
            RemoveInjuredPlayer(action, substitutionItem);

            UpdateRemovedInjuredPlayerStatus(player);
        }
        else
        {
            AddSubstitutedPlayerInForInjuredPlayer(substitutionItem, subIn.TeamPlayer);

            UpdateAddedSubstitutedPlayerInForInjuredPlayer(player, action, subIn.TeamPlayer);
        }

        return action;
    }

    /// <summary>
    /// Clears the injured flag of each player who went out in this timeout, raising at most one
    /// event for all of them.
    /// </summary>
    public void UpdateDeleted(VolleyballEvent @event, MedicalTimeoutAction action)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

        bool updated = false;

        foreach (var substitutionItem in action.Injuries)
        {
            var player = sharedValue.Setup.GetPlayer(
                new TeamPlayer(substitutionItem.TeamId, substitutionItem.PlayerOutId));

            // The compound |= runs the update for every entry; a short-circuiting || would stop
            // changing flags after the first change.
            updated |= UpdateRemovedInjuredPlayerStatus(player);
        }

        if (updated)
        {
            _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
                @event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers, false);
        }

        // handle the removal of recovered players
        UpdatePlayerRecoverableActionDeleted(@event, action);
    }

    /// <summary>
    /// Does nothing when the interruption has no player or no reason. Otherwise both interruption
    /// flags are recomputed from the logged interruption actions, and the event is raised
    /// unconditionally.
    /// </summary>
    public void UpdateDeleted(VolleyballEvent @event, RecoveryInterruptionAction action)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

        if (action.Player == null || action.Reason == null)
            return;

        var player = sharedValue.Setup.GetPlayer(action.Player);

        player.IsIllnessInterruptionUsed = 
            CheckIfRecoveryInterruptionWasAssigned(
                sharedValue, RecoveryInterruptionReason.Illness, action.Player);

        player.IsToiletInterruptionUsed = 
            CheckIfRecoveryInterruptionWasAssigned(
                sharedValue, RecoveryInterruptionReason.ToiletBreak, action.Player);

        _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
            @event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers, false);        
    }

    public void UpdatePlayerRecoverableActionDeleted(VolleyballEvent @event, IPlayerRecoverableAction action)
    {
        // Returning early also avoids fetching the shared value when there is nothing to restore.
        if (action.RecoveredPlayers.Count == 0)
        {
            return;
        }

        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

        bool updated = false;

        // medical timeouts: only recovered players that were among the injuries
        if (action is MedicalTimeoutAction medicalTimeout)
        {
            foreach (var teamPlayer in medicalTimeout.RecoveredPlayers)
            {
                if (medicalTimeout.Injuries.FirstOrDefault(x => x.TeamId == teamPlayer.TeamId && x.PlayerOutId == teamPlayer.PlayerId) != null)
                {
                    var player = sharedValue.Setup.GetPlayer(teamPlayer);
                    updated |= UpdateInjuredPlayerStatus(player);
                }
            }
        }
        // the other recoverable actions
        else
        {
            // For other recoverable actions, every recovered player is flagged injured again.
            foreach (var recoverablePlayer in action.RecoveredPlayers)
            {
                var player = sharedValue.Setup.GetPlayer(recoverablePlayer);
                updated |= UpdateInjuredPlayerStatus(player);
            }
        }

        if (updated)
        {
            _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
                @event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers, false);
        }
    }

    public void UpdatePlayerReasonInRecoveryInterruption(VolleyballEvent @event, RecoveryInterruptionAction recoveryInterruption)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

        // An interruption without a player is left untouched, including its timing.
        if (recoveryInterruption.Player == null)
        {
            return;
        }

        // Duration is the time from the interruption's start to this event. A start at 30 s and an
        // event at 150 s give 120 s, and EndTime becomes 150 s.
        recoveryInterruption.Duration = @event.UtcEventTime - recoveryInterruption.Time;
        recoveryInterruption.EndTime = @event.UtcEventTime;

        // The updated action is announced before the player flags are recomputed, so the two
        // events are raised in that order.
        _sharedActionAggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, recoveryInterruption);        

        var player = sharedValue.Setup.GetPlayer(recoveryInterruption.Player);

        // Both flags are recomputed rather than toggled, so a player keeps a flag while any
        // matching interruption exists.
        player.IsIllnessInterruptionUsed = 
            CheckIfRecoveryInterruptionWasAssigned(
                sharedValue, RecoveryInterruptionReason.Illness, recoveryInterruption.Player);

        player.IsToiletInterruptionUsed = 
            CheckIfRecoveryInterruptionWasAssigned(
                sharedValue, RecoveryInterruptionReason.ToiletBreak, recoveryInterruption.Player);
        _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
            @event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers, false);
    }

    // ----------
    // Injury Player
    // ----------
    private void AddInjuredPlayer(MedicalTimeoutAction action, SubstitutionPlayer subOut)
    {
        // The injury reuses the substitution item id, which later lookups in UpdateSubstitutedIn
        // and RemoveSubstitutedPlayerInForInjuredPlayer match against.
        var injury = new SubstitutionItem(subOut.SubstitutionItemId, subOut.TeamPlayer.TeamId)
        {
            PlayerOutId = subOut.TeamPlayer.PlayerId
        };
        action.Injuries.Add(injury);
    }

    private void RemoveInjuredPlayer(
        MedicalTimeoutAction action, SubstitutionItem substitutionItem)
    {
        // The item passed in was taken from this same list, so Remove finds it.
        action.Injuries.Remove(substitutionItem);
    }

    private void AddSubstitutedPlayerInForInjuredPlayer(SubstitutionItem substitutionItem, TeamPlayer subIn)
    {
        substitutionItem.PlayerInId = subIn.PlayerId;
    }

    private void RemoveSubstitutedPlayerInForInjuredPlayer(MedicalTimeoutAction action, SubstitutionPlayer subOut)
    {
        var item = action.Injuries.First(x => x.Id == subOut.SubstitutionItemId);
        // The injury entry stays in place; only its incoming player is cleared, returning it to
        // the unreplaced state.
        item.PlayerInId = null;
    }

    /// <summary>
    /// Returns true only when the flag actually changed from false to true, which callers use to
    /// decide whether to raise the event.
    /// </summary>
    private bool UpdateInjuredPlayerStatus(Player player)
    {
        if (player.IsInjured)
        {
            // player status already injured, no need to update
            return false;
        }

        player.IsInjured = true;
        return true;
    }

    /// <summary>
    /// Counterpart that returns true only when the flag changed from true to false.
    /// </summary>
    private bool UpdateRemovedInjuredPlayerStatus(Player player)
    {
        if (!player.IsInjured)
        {
            // player status already not injured, no need to update
            return false;
        }

        player.IsInjured = false;
        return true;
    }

    /// <summary>
    /// Both guards must pass: the player is not already recovered under this action and is
    /// currently injured. Then the player is added to RecoveredPlayers and the injured flag is
    /// cleared.
    /// </summary>
    private bool UpdateAddedSubstitutedPlayerInForInjuredPlayer(Player player, IPlayerRecoverableAction action, TeamPlayer subIn)
    {
        // no change if recovered player already
        var recovered = action.RecoveredPlayers.FirstOrDefault(tp => tp.TeamId == subIn.TeamId && tp.PlayerId == subIn.PlayerId);
        if (recovered != null)
        {
            return false;
        }

        // no change if player not status injured
        if (!player.IsInjured)
        {
            return false;
        }

        // if substituted-in succesfully, player should be considered recovered
        action.RecoveredPlayers.Add(subIn);

        // update the player out of injured status only if substituted recovered
        UpdateRemovedInjuredPlayerStatus(player);
        return true;
    }    

    /// <summary>
    /// Applies only to a player who is in the recovery list and currently not injured. That player
    /// is removed from RecoveredPlayers and flagged injured again.
    /// </summary>
    private bool UpdateStatusForRemovedSubstitutedInPlayer(Player player, IPlayerRecoverableAction action, TeamPlayer subOut)
    {
        // check first if no longer in the recovery list
        var recovered = action.RecoveredPlayers.FirstOrDefault(tp => tp.TeamId == subOut.TeamId && tp.PlayerId == subOut.PlayerId);
        if (recovered == null)
        {
            return false;
        }

        // no change if player is a status injured
        if (player.IsInjured)
        {
            return false;
        }

        // if no longer substituted in, player is no longer recovered
        action.RecoveredPlayers.Remove(recovered);

        // in case player is already not-injured by the time a substituion
        // update the player of injured status only if else initial substitution is removed
        UpdateInjuredPlayerStatus(player);
        return true;
    }

    // ----------
    // Recovery Interruption 
    // ----------
    private static bool CheckIfRecoveryInterruptionWasAssigned(
        ISharedActionValue sharedValue, RecoveryInterruptionReason reason, TeamPlayer player)
    {
        // True when any logged recovery interruption has this reason and the same team and player
        // ids. Entries with a null player are skipped before their ids are read.
        return sharedValue.GetGameActions<RecoveryInterruptionAction>()
            .Exists(x =>
                x.MedicalAssistanceType == MedicalAssistanceType.RecoveryInterruption &&
                x.Reason == reason && x.Player != null &&
                x.Player.TeamId == player.TeamId && x.Player.PlayerId == player.PlayerId);
    }
}
