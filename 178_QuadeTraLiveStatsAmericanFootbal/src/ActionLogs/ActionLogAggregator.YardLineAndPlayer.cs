/*
 * Declares the action log aggregator as a read-model aggregator over ActionLogValue and handles
 * two generic edits. YardLineSetEvent sets any action's yard line, then refreshes dependent state
 * in the same play: penalty spots, the kickoff out-of-bounds spot and the start of an inheriting
 * return. PlayerOrTeamAssignedEvent sets an action's player or team and pushes it onto later
 * actions that inherit it. It then reflags those later actions.
 */
using AutoMapper;
using QuadeTra.Logging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Return;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Timeout;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchback;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService, IPlayService, IDriveService, IActionLogChangesNotifier
    {
        /// <summary>
        /// Used below to recompute flags for actions whose player changed by inheritance.
        /// </summary>
        private readonly IGameActionAndPlayFlagger _gameActionAndPlayFlagger;

        /// <summary>
        /// Supplies the fixture's league ruleset, read for its field and for penalty spot updates.
        /// </summary>
        private readonly ILeagueRulesetService _leagueRulesetService;

        private void HandleEvent(YardLineSetEvent @event)
        {
            var fixtureModel = GetOrCreateAggregatedValue(@event.FixtureId);
            var ruleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);

            // The action is fetched as a PlayGameAction and then cast to IActionWithYardLine. An
            // action without that interface makes the cast throw before anything is tracked.
            var gameAction = fixtureModel.GetGameAction<PlayGameAction>(@event.AggregateId);

            ((IActionWithYardLine) gameAction).YardLine = @event.YardLine;
            var play = fixtureModel.GetPlay(gameAction.PlayId);

            var actions = fixtureModel.GetPlayActions(play.Id);
            var changesTracker = CreateChangesTracker(@event);

            // Only an action that ends the play for the play's own team moves a penalty's
            // succeeding spot. Just the first penalty in the play is checked, and it is tracked
            // only when the try reports a change.
            if (gameAction is IPlayEndingAction playEndingAction && playEndingAction.EndsPlay(play.TeamId))
            {
                var penaltyAction = actions.OfType<PenaltiesAction>().FirstOrDefault();
                if (penaltyAction != null &&
                    TryUpdatePenaltySucceedingSpot(penaltyAction, play, actions, ruleset))
                {
                    changesTracker.AddUpdatedActions(penaltyAction);
                }
            }

            // A previous type of Snap or Kickoff means this action starts the play, so its yard
            // line is the dead-ball spot a penalty is measured from.
            var previousAction = fixtureModel.GetPreviousGameActionOrDefault<GameAction>(gameAction.Id);
            if (previousAction.Type.In(ActionType.Snap, ActionType.Kickoff))
            {
                var penaltyAction = actions.OfType<PenaltiesAction>().FirstOrDefault();
                if (penaltyAction != null &&
                    TryUpdatePenaltyDeadBallSpot(fixtureModel, play, penaltyAction))
                {
                    changesTracker.AddUpdatedActions(penaltyAction);
                }
            }

            // For a kickoff out of bounds, the stored spot is the new yard line moved by a 5-yard
            // difference for the play's team, capped by the ruleset's field.
            if (gameAction is OutOfBoundsAction outOfBoundsAction && outOfBoundsAction.KickoffOutOfBounds)
            {
                outOfBoundsAction.AddYardsToOutOfBoundsSpot = 
                    @event.YardLine.AddPenaltyYardsCapped(new YardDifference(5, play.TeamId), play.TeamId, ruleset.Field);
            }

            var nextAction = fixtureModel.GetNextActionOfPlayOrDefault<ReturnAction>(play.Id, @event.AggregateId);

            // Update return start yard line
            if (nextAction != null && fixtureModel.DoesReturnInheritYardLine(gameAction))
            {
                nextAction.YardLine = @event.YardLine;
                changesTracker.AddUpdatedActions(gameAction, nextAction);
            }
            changesTracker.AddUpdatedActions(gameAction);

            // Called last, so play end and flags see every spot written above.
            UpdatePlayEndAndFlags(fixtureModel, play.Id, changesTracker);

            RaiseChanges(fixtureModel, changesTracker);
        }

        private void HandleEvent(PlayerOrTeamAssignedEvent @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = fixture.GetGameAction<PlayGameAction>(@event.AggregateId);

            ((IActionWithPlayer)action).PlayerOrTeam = @event.PlayerOrTeam;

            // When the action is not an IActionWithTeam, the team passed is null. The returned
            // actions are tracked as updated and reflagged below.
            var updatedNextPlayers = fixture.UpdateInheritablePlayer(action.PlayId, action.Id, (action as IActionWithTeam)?.GetTeam(), @event.PlayerOrTeam);

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(action)
                .AddUpdatedActions(updatedNextPlayers);

            // Flags are recomputed only for the propagated actions; the directly assigned action
            // is tracked but not reflagged here.
            foreach (var currentAction in updatedNextPlayers)
            {
                var flags = _gameActionAndPlayFlagger.UpdateGameActionFlags(currentAction, CreateFlaggerMetadata(fixture));
                changesTracker.AddUpdatedActions(flags.ToArray());
            }

            RaiseChanges(fixture, changesTracker);
        }
    }
}
