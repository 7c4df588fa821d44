/*
 * Turns a rally game action into live-stream entries: a serve entry for the rally, a point child
 * under it, and a court-switch child under the point. Handle builds the serve first. It then picks
 * the point winner, either straight from the rally or through a protest or challenge that settled
 * it; either of those can instead void the rally by deleting the serve entry. The court-switch
 * child is kept only when the shared action log's next game action after the rally is a court
 * switch. Each entry is announced through AddActionMessage only when LiveStreamActionLog.Update
 * returns true.
 */
using System;
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class RallyHandler : GameActionHandler
    {
        private readonly ISharedActionAggregator _sharedActionAggregator;

        public RallyHandler(
            LiveStreamContext context,
            ISharedActionAggregator sharedActionAggregator)
            : base(context)
        {
            _sharedActionAggregator = sharedActionAggregator;
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            // The cast throws InvalidCastException if any other action type is routed to this
            // handler.
            var rally = (RallyAction)gameAction;
            // The serve entry is built even when the rally has no point yet, so a rally without a
            // result still appears in the stream.
            var serveAction = HandleServe(rally, timeActual);
            if (rally.Point == null)
                return;
            // A linked action means the point was settled by a protest or challenge, so its
            // outcome may override the rally winner. It is the action that disabled the rally, or
            // else the last one that modified its point.
            var linkedActionId = rally.DisabledByActionId ?? rally.Point.ModifiedByActions.Keys.LastOrDefault();
            // LastOrDefault gives Guid.Empty when no action disabled the rally and the point was
            // never modified, and that value selects the plain rally-winner path.
            var pointAction = linkedActionId != Guid.Empty
                ? HandlePointOnLinkedAction(serveAction, linkedActionId, rally.Point.WinnerTeamId, timeActual)
                : HandlePoint(serveAction, rally.Point.WinnerTeamId, timeActual);
            // Null means the rally was voided by a replay outcome, or the linked action is neither
            // a protest nor a challenge; court handling is skipped in both cases.
            if (pointAction == null)
                return;
            // If the action after this rally is not a court switch, any child already on the point
            // is deleted; the only child this handler puts on a point is the court entry, so a
            // switch from an earlier handling is removed.
            if (_sharedActionAggregator.GetSharedValue(Context.FixtureId).ActionLog.GetNextGameAction(rally.Id) is not CourtSwitchAction)
            {
                if (pointAction.ChildActions.Any())
                    Delete(pointAction.ChildActions.First().Value, timeActual);
            }
            else
                HandleCourtSwitch(pointAction, timeActual);
        }

        /// <summary>
        /// Reuses or creates the serve entry for the rally and refreshes the server's pno and the
        /// serving team on every call.
        /// </summary>
        private LiveStreamAction HandleServe(RallyAction rally, DateTime timeActual)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
            var rallyAction = GetOrAddLiveStreamAction(rally, ActionType.Serve, timeActual);
            rallyAction.ActionSubtype = ActionSubtype.None;
            rallyAction.Pno = sharedValue.Setup.GetPlayerPnoById(rally.Serve.ServerId);
            rallyAction.TeamNumber = MapTeamNumber(rally.ServingTeam);
            if (LiveStreamActionLog.Update(rallyAction))
                AddActionMessage(rallyAction);
            return rallyAction;
        }

        private LiveStreamAction HandlePoint(
            LiveStreamAction rallyAction,
            TeamId winnerTeamId,
            DateTime timeActual)
        {
            // The point is a child of the serve entry, so deleting the serve in a replay outcome
            // takes the point with it as far as the hierarchy goes.
            var action = GetOrAddChildAction(rallyAction, ActionType.Point, timeActual);
            action.ActionSubtype = ActionSubtype.None;
            action.TeamNumber = MapTeamNumber(winnerTeamId);
            if (LiveStreamActionLog.Update(action))
                AddActionMessage(action);
            return action;
        }

        public LiveStreamAction HandlePointOnLinkedAction(
            LiveStreamAction serveAction,
            Guid linkedActionId,
            TeamId winnerTeamId,
            DateTime timeActual)
        {
            // The linked action is looked up by id in the fixture's shared value, and its runtime
            // type picks the branch.
            var linkedAction = _sharedActionAggregator.GetSharedValue(Context.FixtureId).GetGameAction<GameAction>(linkedActionId);
            switch (linkedAction)
            {
                case ProtestAction protest:
                    return HandleProtestPoint(protest, serveAction, winnerTeamId, timeActual);
                case ChallengeAction challenge:
                    return HandleChallengePoint(challenge, serveAction, winnerTeamId, timeActual);
                default:
                    return null;
            }
        }

        /// <summary>
        /// A replayed rally is voided entirely; a reversed decision awards the point to the team
        /// opposite the rally winner.
        /// </summary>
        private LiveStreamAction HandleProtestPoint(ProtestAction protest,
            LiveStreamAction serveAction,
            TeamId winnerTeamId,
            DateTime timeActual)
        {
            if (protest.ProtestOutcome.HasValue)
            {
                switch (protest.ProtestOutcome.Value)
                {
                    case ProtestOutcome.ReplayRally:
                        // A replay drops the protested action's id mapping and deletes the serve
                        // entry; returning null stops Handle before any point or court handling.
                        LiveStreamActionIdMap.Remove(protest.ProtestedActionId);
                        Delete(serveAction.Id, timeActual);
                        return null;
                    case ProtestOutcome.ReverseDecision:
                        return HandlePoint(serveAction, winnerTeamId.GetOppositeTeam(), timeActual);
                }
            }
            // A protest with no outcome yet, or with an outcome other than these two, leaves the
            // point with the rally winner.
            return HandlePoint(serveAction, winnerTeamId, timeActual);
        }

        /// <summary>
        /// TeamOne and TeamTwo name the team outright; ReverseDecision is taken as the team opposite
        /// the rally winner; ReplayPoint voids the rally.
        /// </summary>
        private LiveStreamAction HandleChallengePoint(ChallengeAction challenge,
            LiveStreamAction serveAction,
            TeamId winnerTeamId,
            DateTime timeActual)
        {
            if (challenge.PointOutcome.HasValue)
            {
                switch (challenge.PointOutcome.Value)
                {
                    case ChallengePointOutcome.TeamOne:
                        return HandlePoint(serveAction, TeamId.TeamOne, timeActual);
                    case ChallengePointOutcome.TeamTwo:
                        return HandlePoint(serveAction, TeamId.TeamTwo, timeActual);
                    case ChallengePointOutcome.ReverseDecision:
                        // Example: if the rally winner is team one, the point goes to team two.
                        return HandlePoint(serveAction, winnerTeamId.GetOppositeTeam(), timeActual);
                    case ChallengePointOutcome.ReplayPoint:
                        // As with a protest replay, the challenged action's mapping is dropped and
                        // the serve entry is deleted, and null ends Handle.
                        LiveStreamActionIdMap.Remove(challenge.ChallengedActionId);
                        Delete(serveAction.Id, timeActual);
                        return null;
                }
            }
            // A challenge without a point outcome leaves the point with the rally winner.
            return HandlePoint(serveAction, winnerTeamId, timeActual);
        }

        public LiveStreamAction HandleCourtSwitch(
            LiveStreamAction pointAction,
            DateTime timeActual)
        {
            // The switch sits under the point entry with subtype Switch and carries no team
            // number.
            var action = GetOrAddChildAction(pointAction, ActionType.Court, timeActual);
            action.ActionSubtype = ActionSubtype.Switch;
            if (LiveStreamActionLog.Update(action))
                AddActionMessage(action);
            return action;
        }
    }
}
