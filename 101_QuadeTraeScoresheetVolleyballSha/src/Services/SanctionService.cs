/*
 * Keeps a volleyball fixture's sanction bookkeeping in line with its sanction actions. It records
 * player sanction outcomes and team flags (yellow card, delay, improper request) in the fixture's
 * shared setup, and clears some of them between sets as the ruleset allows. When a sanction's
 * outcome or receiver is edited, it reclassifies the action's type, target and player against what
 * the team and player already hold. Every public method first fetches the fixture's shared value
 * from the aggregator, so all changes land in that one shared state. After add or delete it raises
 * team update events.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services
{
    using System;
    using System.Linq;
    using LiveStats.Core;
    using Domain.Events;
    using Domain.Events.GameActions.Sanction;
    using Domain.Shared;
    using Domain.Shared.GameActions.Sanction;
    using static Domain.Shared.GameRuleset;
    using Domain.Shared.GameSetup;
    using Actions;
    using Actions.Interfaces;
    using Value;

    public class SanctionService
    {
        /// <summary>
        /// Source of each fixture's shared value (setup, action log, score, game set) and of the
        /// game setup event raisers.
        /// </summary>
        private readonly ISharedActionAggregator _sharedActionAggregator;
        /// <summary>
        /// Receives substitution changes on sanction actions so recovered and removed players are
        /// tracked there.
        /// </summary>
        private readonly MedicalAssistanceService _medicalAssistanceService;

        public SanctionService(ISharedActionAggregator sharedActionAggregator, MedicalAssistanceService medicalAssistanceService)
        {
            _sharedActionAggregator = sharedActionAggregator;
            _medicalAssistanceService = medicalAssistanceService;
        }

        /// <summary>
        /// Player sanction lists are cleared in place; only expulsions are removed unconditionally,
        /// while warnings and penalties depend on ruleset switches.
        /// </summary>
        public void RemoveTeamPlayerSanctions(string fixtureId)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);

            RemovePlayerWarnings(sharedValue);
            RemovePlayerPenalties(sharedValue);
            RemovePlayerExpulsions(sharedValue);
        }

        /// <summary>
        /// Each team flag reset is gated by its own ruleset switch inside the helper, so calling
        /// this may leave some flags set.
        /// </summary>
        public void RemoveTeamSanctions(string fixtureId)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);

            DelaySanctionReset(sharedValue);
            ImproperRequestSanctionReset(sharedValue);
            YellowCardSanctionReset(sharedValue);
        }

        /// <summary>
        /// Player sanctions go to the player's list and may set the yellow card flag; any other
        /// target recomputes the team flag from the action log. Both update events are raised
        /// either way, carrying the rebootstrapping flag so listeners can tell replay from live
        /// input.
        /// </summary>
        public void UpdateSanctionsAndRaise(VolleyballEvent @event, SanctionAction action)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

            if (action.SanctionFor == SanctionFor.Player)
            {
                UpdateSanctionsForTeamPlayers(sharedValue, action);
            }
            else
            {
                UpdateTeamValueAfterSanction(sharedValue, action);
            }

            _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            _sharedActionAggregator.GameSetupEvents.RaiseTeamDetailsUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOneDetails, sharedValue.Setup.TeamTwoDetails);
        }

        public void UpdateLinkedParentActionId(string fixtureId, SanctionAction action, Guid? lastActionId)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);

            // The parent link is only set when the current set has already been won on score, so
            // sanctions given mid-set stay unlinked.
            if (sharedValue.GameScore.Scoreboard.Score.IsFinishedByScore(sharedValue.Gameset.CurrentGamesetNumber))
            {
                action.LinkedParentActionId = lastActionId;
            }
        }

        /// <summary>
        /// A value outside Team and Player changes nothing, but both update events are still
        /// raised.
        /// </summary>
        public void UpdateWhenSanctionDeleted(VolleyballEvent @event, SanctionAction action)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

            switch (action.SanctionFor)
            {
                case SanctionFor.Team:
                    UpdateTeamValueAfterSanction(sharedValue, action);
                    break;
                case SanctionFor.Player:
                    DeletePlayerSanction(sharedValue, action);
                    break;
            }

            _sharedActionAggregator.GameSetupEvents.RaiseTeamDetailsUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOneDetails, sharedValue.Setup.TeamTwoDetails);
            _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
        }

        /// <summary>
        /// Works on a clone so beforeAction keeps the old outcome, team and player, which the
        /// helpers compare against the edited copy. Only these five fields are copied back onto the
        /// logged action, and the logged action is returned.
        /// </summary>
        public SanctionAction UpdateSanctionActionOutcome(string fixtureId, SanctionAction beforeAction, Guid aggregateId, SanctionOutcome? sanctionOutcome)
        {
            var afterAction = beforeAction.Clone();
            afterAction.SanctionOutcome = sanctionOutcome;

            var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);

            var sanctionedTeamDetails = GetSanctionedTeamDetails(sharedValue, afterAction.SanctionedTeamId);
            var sanctionedTeamPlayers = GetSanctionedTeamPlayers(sharedValue, afterAction.SanctionedTeamId);

            // Outcomes other than Warning, Penalty and null (such as Expulsion or
            // Disqualification) keep the cloned fields as they are apart from the new outcome.
            switch (sanctionOutcome)
            {
                case SanctionOutcome.Warning:
                    UpdateWarningSanctionOutcome(beforeAction, afterAction, sanctionedTeamDetails, sanctionedTeamPlayers);
                    break;
                case SanctionOutcome.Penalty:
                    UpdatePenaltySanctionOutcome(beforeAction, afterAction, sanctionedTeamDetails, sanctionedTeamPlayers);
                    break;
                case null:
                    UpdatePlayerSanctionOutcome(beforeAction, afterAction);
                    break;
            }

            var action = sharedValue.ActionLog.UpdateGameAction<SanctionAction>(aggregateId, x =>
            {
                x.SanctionOutcome = afterAction.SanctionOutcome;
                x.SanctionFor = afterAction.SanctionFor;
                x.SanctionType = afterAction.SanctionType;
                x.SanctionedPlayerId = afterAction.SanctionedPlayerId;
                x.SubstitutedInPlayerId = afterAction.SubstitutedInPlayerId;
            });

            return action;
        }

        /// <summary>
        /// The action is read from the log before the event's changes are applied, so its outcome
        /// and team are the stored ones.
        /// </summary>
        public void UpdateSanctionAfterReceiver(SanctionReceiverSetEvent @event)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
            var action = sharedValue.GetGameAction<SanctionAction>(@event.AggregateId);

            if (@event.SanctionFor == SanctionFor.Player)
            {
                var sanctionedTeamPlayers = GetSanctionedTeamPlayers(sharedValue, action.SanctionedTeamId);

                UpdatePlayerActionAfterReceiver(@event, sharedValue, sanctionedTeamPlayers);
            }
            else
            {
                UpdateTeamActionAfterReceiver(@event, sharedValue, action);
            }
        }

        /// <summary>
        /// The previous substituted-in player is handed over as removed before the event's new
        /// player is handed over as recovered; when both ids are null nothing is called.
        /// </summary>
        public void UpdateMedicalAssistance(SanctionSubstitutedInPlayerSetEvent @event, SanctionAction sanctionAction)
        {
            if (sanctionAction.SubstitutedInPlayerId != null)
            {
                var removedPlayer = new TeamPlayer(sanctionAction.SanctionedTeamId, sanctionAction.SubstitutedInPlayerId.Value);

                _medicalAssistanceService.UpdateRemovedRecoveredPlayer(@event, sanctionAction, removedPlayer);
            }

            if (@event.SubstitutedInPlayerId != null)
            {
                var recoveredPlayer = new TeamPlayer(sanctionAction.SanctionedTeamId, @event.SubstitutedInPlayerId.Value);

                _medicalAssistanceService.UpdateRecoveredPlayer(@event, sanctionAction, recoveredPlayer);
            }
        }

        /// <summary>
        /// Any team id other than TeamOne selects team two.
        /// </summary>
        private Player[] GetSanctionedTeamPlayers(ISharedActionValue sharedValue, TeamId sanctionedTeamId)
        {
            return sanctionedTeamId == TeamId.TeamOne ? sharedValue.Setup.TeamOnePlayers : sharedValue.Setup.TeamTwoPlayers;
        }

        private TeamDetails GetSanctionedTeamDetails(ISharedActionValue sharedValue, TeamId sanctionedTeamId)
        {
            return sanctionedTeamId == TeamId.TeamOne ? sharedValue.Setup.TeamOneDetails : sharedValue.Setup.TeamTwoDetails;
        }

        private void RemovePlayerWarnings(ISharedActionValue sharedValue)
        {
            if (!Ruleset.Sanction.IsPlayerWarningSanctionResetForEachSet)
            {
                return;
            }

            // Remove takes out a single Warning entry per player, unlike the penalty reset below
            // which drops every Penalty entry.
            sharedValue.Setup.TeamOnePlayers.ForEach(x => x.Sanctions.Remove(SanctionOutcome.Warning));
            sharedValue.Setup.TeamTwoPlayers.ForEach(x => x.Sanctions.Remove(SanctionOutcome.Warning));
        }

        private void RemovePlayerPenalties(ISharedActionValue sharedValue)
        {
            if (!Ruleset.Sanction.IsPlayerPenaltiesSanctionResetForEachSet)
            {
                return;
            }

            sharedValue.Setup.TeamOnePlayers.ForEach(x => x.Sanctions.RemoveAll(sanction => sanction == SanctionOutcome.Penalty));
            sharedValue.Setup.TeamTwoPlayers.ForEach(x => x.Sanctions.RemoveAll(sanction => sanction == SanctionOutcome.Penalty));
        }

        /// <summary>
        /// No ruleset check here: expulsions never carry over past this reset.
        /// </summary>
        private void RemovePlayerExpulsions(ISharedActionValue sharedValue)
        {
            sharedValue.Setup.TeamOnePlayers.ForEach(x => x.Sanctions.Remove(SanctionOutcome.Expulsion));
            sharedValue.Setup.TeamTwoPlayers.ForEach(x => x.Sanctions.Remove(SanctionOutcome.Expulsion));
        }

        private void DelaySanctionReset(ISharedActionValue sharedValue)
        {
            if (!Ruleset.Sanction.IsDelaySanctionResetForEachSet)
            {
                return;
            }

            sharedValue.Setup.TeamOneDetails.IsTeamAssignedDelaySanction = false;
            sharedValue.Setup.TeamTwoDetails.IsTeamAssignedDelaySanction = false;
        }

        private void ImproperRequestSanctionReset(ISharedActionValue sharedValue)
        {
            if (!Ruleset.Sanction.IsImproperRequestSanctionResetForEachSet)
            {
                return;
            }

            sharedValue.Setup.TeamOneDetails.IsTeamAssignedImproperRequestSanction = false;
            sharedValue.Setup.TeamTwoDetails.IsTeamAssignedImproperRequestSanction = false;
        }

        private void YellowCardSanctionReset(ISharedActionValue sharedValue)
        {
            // The yellow card flag follows the player warning switch, so it resets exactly when
            // player warnings do.
            if (!Ruleset.Sanction.IsPlayerWarningSanctionResetForEachSet)
            {
                return;
            }

            sharedValue.Setup.TeamOneDetails.IsTeamAssignedYellowCard = false;
            sharedValue.Setup.TeamTwoDetails.IsTeamAssignedYellowCard = false;
        }

        private void UpdateSanctionsForTeamPlayers(ISharedActionValue sharedValue, SanctionAction action)
        {
            var sanctionedTeamDetails = GetSanctionedTeamDetails(sharedValue, action.SanctionedTeamId);

            // A player warning marks the whole team as holding its yellow card; later warnings for
            // that team are then reclassified as team sanctions by UpdateWarningSanctionOutcome.
            if (action.SanctionOutcome == SanctionOutcome.Warning && sanctionedTeamDetails.IsTeamAssignedYellowCard == false)
            {
                sanctionedTeamDetails.IsTeamAssignedYellowCard = true;
            }

            UpdatePlayerValue(action, GetSanctionedTeamPlayers(sharedValue, action.SanctionedTeamId));
        }

        /// <summary>
        /// With no outcome nothing is recorded; otherwise First throws if the sanctioned player is
        /// not in the team's roster.
        /// </summary>
        private void UpdatePlayerValue(SanctionAction action, Player[] players)
        {
            if (!action.SanctionOutcome.HasValue)
            {
                return;
            }

            var player = players.First(x => x.Id == action.SanctionedPlayerId);
            var sanctionOutcome = action.SanctionOutcome.Value;

            player.Sanctions.Add(sanctionOutcome);
        }

        /// <summary>
        /// The flag is recomputed from the action log instead of set to true, so the same method
        /// serves both adding and deleting: it stays true only while the log, at the time of the
        /// call, holds an action of that type for that team. Other sanction types leave the flags
        /// unchanged.
        /// </summary>
        private void UpdateTeamValueAfterSanction(ISharedActionValue sharedValue, SanctionAction action)
        {
            var sanctionedTeamDetails = GetSanctionedTeamDetails(sharedValue, action.SanctionedTeamId);

            switch (action.SanctionType)
            {
                case SanctionType.Delay:
                    sanctionedTeamDetails.IsTeamAssignedDelaySanction =
                        CheckIfSanctionWasAssigned(sharedValue, SanctionType.Delay, action.SanctionedTeamId);
                    break;

                case SanctionType.ImproperRequest:
                    sanctionedTeamDetails.IsTeamAssignedImproperRequestSanction =
                        CheckIfSanctionWasAssigned(sharedValue, SanctionType.ImproperRequest, action.SanctionedTeamId);
                    break;
            }
        }

        /// <summary>
        /// Searches every sanction action in the log, across all sets.
        /// </summary>
        private static bool CheckIfSanctionWasAssigned(ISharedActionValue sharedValue, SanctionType type,
            TeamId teamId)
        {
            return sharedValue.GetGameActions<SanctionAction>().Exists(x =>
                x.SanctionType == type && x.SanctionedTeamId == teamId);
        }

        /// <summary>
        /// The team type is adjusted first, then the yellow card check runs last and wins: if the
        /// team already has its yellow card, the warning becomes a team sanction with no player,
        /// even if UpdateSanctionType had just made it a player sanction.
        /// </summary>
        private void UpdateWarningSanctionOutcome(SanctionAction beforeAction, SanctionAction action,
            TeamDetails teamDetails, Player[] teamPlayers)
        {
            UpdateSanctionType(action, teamDetails);

            action.SubstitutedInPlayerId = null;

            if (teamDetails.IsTeamAssignedYellowCard)
            {
                action.SanctionFor = SanctionFor.Team;
                action.SanctionedPlayerId = null;
            }
            else
            {
                UpdateIfHigherSanctionOutcome(beforeAction, action, teamPlayers, SanctionOutcome.Warning);
            }
        }

        /// <summary>
        /// Example: changing a Warning to a Penalty while the team holds a delay sanction makes it
        /// a Delay penalty; without that flag it becomes a typeless player sanction. A previous
        /// Penalty outcome changes nothing beyond the higher-sanction check and the cleared
        /// substitute.
        /// </summary>
        private void UpdatePenaltySanctionOutcome(SanctionAction beforeAction, SanctionAction action,
            TeamDetails teamDetails, Player[] teamPlayers)
        {
            UpdateIfHigherSanctionOutcome(beforeAction, action, teamPlayers, SanctionOutcome.Penalty);

            action.SubstitutedInPlayerId = null;

            switch (beforeAction.SanctionOutcome)
            {
                case null:
                case SanctionOutcome.Expulsion:
                case SanctionOutcome.Disqualification:
                    action.SanctionType = null;
                    // From no outcome, expulsion or disqualification, the type is dropped and the
                    // player may be detached if already at the red card limit.
                    UpdatePlayerPenaltyLimitExceeded(beforeAction, action, teamPlayers);
                    break;

                case SanctionOutcome.Warning:
                {
                    if (teamDetails.IsTeamAssignedDelaySanction)
                    {
                        action.SanctionType = SanctionType.Delay;
                    }
                    else
                    {
                        action.SanctionType = null;
                        action.SanctionFor = SanctionFor.Player;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Only applies when the old action targeted a named player; First throws if that player is
        /// missing from the roster.
        /// </summary>
        private void UpdatePlayerPenaltyLimitExceeded(SanctionAction beforeAction, SanctionAction action, Player[] teamPlayers)
        {
            if (beforeAction.SanctionFor != SanctionFor.Player || beforeAction.SanctionedPlayerId == null)
            {
                return;
            }

            var targetPlayer = teamPlayers.First(x => x.Id == beforeAction.SanctionedPlayerId);
            var redSanctionsPlayerHas = targetPlayer.Sanctions.Count(x => x == SanctionOutcome.Penalty);

            // Equality only: with a limit of 2, a player holding exactly two Penalty entries loses
            // the link, while one holding three does not.
            if (redSanctionsPlayerHas == Ruleset.Sanction.MaxNumberOfRedCards)
            {
                action.SanctionedPlayerId = null;
            }
        }

        /// <summary>
        /// Clearing the outcome turns a team sanction back into a typeless player sanction; player
        /// sanctions are left as they are.
        /// </summary>
        private void UpdatePlayerSanctionOutcome(SanctionAction beforeAction, SanctionAction action)
        {
            if (beforeAction.SanctionFor != SanctionFor.Team)
            {
                return;
            }

            action.SanctionFor = SanctionFor.Player;
            action.SanctionType = null;
        }

        /// <summary>
        /// When the team already holds both team sanctions, no team type is left, so the action
        /// becomes a player sanction. Otherwise a type the team already holds is swapped for the
        /// other one, and a missing type is filled with whichever the team does not hold yet; e.g.
        /// null with only the delay flag set gives ImproperRequest.
        /// </summary>
        private void UpdateSanctionType(SanctionAction action, TeamDetails teamDetails)
        {
            if (teamDetails.IsTeamAssignedImproperRequestSanction && teamDetails.IsTeamAssignedDelaySanction)
            {
                action.SanctionType = null;
                action.SanctionFor = SanctionFor.Player;
            }
            else
            {
                action.SanctionType = action.SanctionType switch
                {
                    SanctionType.Delay when teamDetails.IsTeamAssignedDelaySanction => SanctionType.ImproperRequest,
                    SanctionType.ImproperRequest when teamDetails.IsTeamAssignedImproperRequestSanction => SanctionType.Delay,
                    null when teamDetails.IsTeamAssignedDelaySanction => SanctionType.ImproperRequest,
                    null when teamDetails.IsTeamAssignedImproperRequestSanction => SanctionType.Delay,
                    _ => action.SanctionType
                };
            }
        }

        /// <summary>
        /// Compares by the enum's underlying order: if the player's highest recorded outcome ranks
        /// above the candidate, the action is detached from that player. A player not found in the
        /// roster, or one with no sanctions, leaves the action unchanged.
        /// </summary>
        private void UpdateIfHigherSanctionOutcome(SanctionAction beforeAction, SanctionAction action,
            Player[] teamPlayers, SanctionOutcome candidateOutcome)
        {
            var player = teamPlayers.FirstOrDefault(x => x.Id == beforeAction.SanctionedPlayerId);

            if (player == null)
            {
                return;
            }

            if (player.Sanctions.Count != 0 && player.Sanctions.Max() > candidateOutcome)
            {
                action.SanctionedPlayerId = null;
            }
        }

        /// <summary>
        /// A penalty sent to the team is always typed Delay. Otherwise the type is the one the team
        /// does not hold yet; with neither flag set the stored type is left as it was.
        /// </summary>
        private void UpdateTeamActionAfterReceiver(SanctionReceiverSetEvent @event, ISharedActionValue sharedValue, SanctionAction action)
        {
            if (action.SanctionOutcome == SanctionOutcome.Penalty)
            {
                sharedValue.ActionLog.UpdateGameAction<SanctionAction>(@event.AggregateId, x => { x.SanctionType = SanctionType.Delay; });
                return;
            }

            var sanctionedTeamDetails = GetSanctionedTeamDetails(sharedValue, action.SanctionedTeamId);

            if (sanctionedTeamDetails.IsTeamAssignedDelaySanction)
            {
                sharedValue.ActionLog.UpdateGameAction<SanctionAction>(@event.AggregateId, x => { x.SanctionType = SanctionType.ImproperRequest; });
            }
            else if (sanctionedTeamDetails.IsTeamAssignedImproperRequestSanction)
            {
                sharedValue.ActionLog.UpdateGameAction<SanctionAction>(@event.AggregateId, x => { x.SanctionType = SanctionType.Delay; });
            }
        }

        /// <summary>
        /// Player sanctions carry no team type, so the type is cleared first. The Any check is
        /// needed because Max throws on an empty list; a player whose highest outcome is Expulsion
        /// has this action raised to Disqualification.
        /// </summary>
        private void UpdatePlayerActionAfterReceiver(SanctionReceiverSetEvent @event, ISharedActionValue sharedValue, Player[] teamPlayers)
        {
            sharedValue.ActionLog.UpdateGameAction<SanctionAction>(@event.AggregateId, x => { x.SanctionType = null; });

            var player = teamPlayers.FirstOrDefault(x => x.Id == @event.SanctionedPlayerId);

            if (player != null && player.Sanctions.Any() && player.Sanctions.Max() == SanctionOutcome.Expulsion)
            {
                sharedValue.ActionLog.UpdateGameAction<SanctionAction>(@event.AggregateId, x => { x.SanctionOutcome = SanctionOutcome.Disqualification; });
            }
        }

        /// <summary>
        /// Only one entry matching the outcome is removed from the player's list. Deleting a
        /// warning also clears the team's yellow card flag, letting the next warning be a player
        /// warning again.
        /// </summary>
        private void DeletePlayerSanction(ISharedActionValue sharedValue, SanctionAction action)
        {
            if (action.SanctionOutcome == null)
            {
                return;
            }

            var sanctionedTeam = GetSanctionedTeamPlayers(sharedValue, action.SanctionedTeamId);
            var player = sanctionedTeam.FirstOrDefault(x => x.Id == action.SanctionedPlayerId);

            if (player == null)
            {
                return;
            }

            player.Sanctions.Remove(action.SanctionOutcome.Value);

            if (action.SanctionOutcome == SanctionOutcome.Warning)
            {
                var team = GetSanctionedTeamDetails(sharedValue, action.SanctionedTeamId);
                team.IsTeamAssignedYellowCard = false;
            }
        }
    }
}
