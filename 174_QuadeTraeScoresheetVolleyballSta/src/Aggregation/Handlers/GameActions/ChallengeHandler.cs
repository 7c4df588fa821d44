/*
 * Converts a challenge game action into live-stream actions: a challenge request, then, once the
 * workflow is finished and an outcome is set, a child outcome action and possibly a point linked
 * to the challenge. HandleChallengeRequest runs on every call, and its result is the parent that
 * the outcome, the point and any court switch hang from. The point is found by searching the
 * fixture's shared action log, and RallyHandler builds both the point action and the court switch.
 * Qualifiers come from ActionHandlersTranslator. A message is queued only when
 * LiveStreamActionLog.Update returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Translators;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class ChallengeHandler : GameActionHandler
    {
        /// <summary>
        /// Builds the point action linked to the challenge and the court switch that may follow it.
        /// </summary>
        private readonly RallyHandler _rallyHandler;
        /// <summary>
        /// Gives access, per fixture, to the shared action log that is searched for the challenged
        /// point and the action after the challenge.
        /// </summary>
        private readonly ISharedActionAggregator _sharedActionAggregator;

        public ChallengeHandler(LiveStreamContext context, RallyHandler rallyHandler, ISharedActionAggregator sharedActionAggregator)
            : base(context)
        {
            _rallyHandler = rallyHandler;
            _sharedActionAggregator = sharedActionAggregator;
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            // A handler registered for any other action type would throw InvalidCastException
            // here.
            var challenge = (ChallengeAction)gameAction;

            // The request runs even while the workflow is open, so a request action can exist
            // before its outcome is known.
            var actionParent = HandleChallengeRequest(challenge, timeActual);
            // The outcome needs a finished workflow, a request action, which requires both caller
            // and reason, and a set outcome. Each missing piece stops handling here.
            if (!gameAction.IsWorkflowFinished || actionParent == null || !challenge.Outcome.HasValue)
            {
                return;
            }

            HandleChallengeOutcome(actionParent, challenge, timeActual);

            LiveStreamAction pointAction = null;
            // A score change needs the point that this challenge created or modified (the
            // challenged rally's point); otherwise only the outcome is sent.
            var actionLog = _sharedActionAggregator.GetSharedValue(Context.FixtureId).ActionLog;
            // Null points are skipped, and the first point created by this challenge or modified
            // by it wins; this needs the challenge id to be recorded on that point.
            var point = actionLog.GetGameActions<IScoreChangingGameAction>().Select(x => x.Point)
                .FirstOrDefault(x => x != null && (x.CreatedByActionId == challenge.Id || x.ModifiedByActions.ContainsKey(challenge.Id)));
            if (point != null)
            {
                // The winner team comes from the log's point, so a challenge that overturned a
                // rally passes the corrected winner.
                pointAction = _rallyHandler.HandlePointOnLinkedAction(
                    actionParent,
                    challenge.Id,
                    point.WinnerTeamId,
                    timeActual);
            }

            if (pointAction == null)
            {
                return;
            }

            // When the corrected score forces a court switch (the switch follows the challenge),
            // the switch is attached to the new point; otherwise any existing child of that point,
            // such as an earlier switch, is deleted.
            if (actionLog.GetNextGameAction(challenge.Id) is CourtSwitchAction)
            {
                _rallyHandler.HandleCourtSwitch(pointAction, timeActual);
            }
            else
            {
                if (pointAction.ChildActions.Any())
                {
                    Delete(pointAction.ChildActions.First().Value, timeActual);
                }
            }
        }

        /// <summary>
        /// Returns null when caller or reason is missing; Handle treats that null as "no outcome
        /// yet" and stops.
        /// </summary>
        private LiveStreamAction HandleChallengeRequest(ChallengeAction challenge, DateTime timeActual)
        {
            if (!challenge.Caller.HasValue || !challenge.Reason.HasValue)
            {
                return null;
            }

            var liveStreamAction = GetOrAddLiveStreamAction(challenge, ActionType.ChallengeRequest, timeActual);
            // The request carries two qualifiers, RequestedBy first and then ChallengeType.
            var qualifiers = GetChallengeRequestQualifiers(challenge.Caller.Value, challenge.Reason.Value);

            liveStreamAction.Qualifiers = qualifiers;

            // Qualifiers are replaced on every call, so handling the same challenge again rebuilds
            // them from the current caller and reason.
            if (LiveStreamActionLog.Update(liveStreamAction))
            {
                AddActionMessage(liveStreamAction);
            }

            return liveStreamAction;
        }

        /// <summary>
        /// The outcome is a child of the request action of type ChallengeOutcome, with its subtype
        /// always reset to None.
        /// </summary>
        private void HandleChallengeOutcome(
            LiveStreamAction challengeAction,
            ChallengeAction challenge,
            DateTime timeActual)
        {
            var liveStreamAction = GetOrAddChildAction(challengeAction, ActionType.ChallengeOutcome, timeActual);
            var qualifiers = GetChallengeOutcomeQualifiers(challenge);

            liveStreamAction.ActionSubtype = ActionSubtype.None;
            liveStreamAction.Qualifiers = qualifiers;

            if (LiveStreamActionLog.Update(liveStreamAction))
            {
                AddActionMessage(liveStreamAction);
            }
        }

        /// <summary>
        /// Caller.Value and Outcome.Value cannot throw on this path: Handle reaches here only after
        /// HandleChallengeRequest checked Caller and after Outcome.HasValue was checked.
        /// </summary>
        private List<Qualifier> GetChallengeOutcomeQualifiers(ChallengeAction challenge)
        {
            var qualifiers = new List<Qualifier>();

            // The order is RequestedBy, then RefereeDecision, then ScoreChanges.
            SetCallerQualifiers(challenge.Caller.Value, qualifiers);
            SetOutcomeQualifiers(challenge.Outcome.Value, qualifiers);
            SetScoreChangesQualifiers(challenge, qualifiers);

            return qualifiers;
        }

        private void SetOutcomeQualifiers(ChallengeOutcome challengeOutcome, List<Qualifier> qualifiers)
        {
            var qualifierQualifierValue = ActionHandlersTranslator.GetOutcomeQualifiers(challengeOutcome);
            qualifiers.Add(new Qualifier(ActionQualifierName.RefereeDecision, qualifierQualifierValue));
        }

        private static void SetScoreChangesQualifiers(ChallengeAction challenge, List<Qualifier> qualifiers)
        {
            var qualifierQualifierValue = ActionHandlersTranslator.GetScoreChangesQualifiers(challenge);
            qualifiers.Add(new Qualifier(ActionQualifierName.ScoreChanges, qualifierQualifierValue));
        }

        private List<Qualifier> GetChallengeRequestQualifiers(ChallengeCaller caller, ChallengeReason reason)
        {
            var qualifiers = new List<Qualifier>();
            SetCallerQualifiers(caller, qualifiers);
            SetReasonQualifiers(reason, qualifiers);

            return qualifiers;
        }

        private static void SetReasonQualifiers(ChallengeReason reason, List<Qualifier> qualifiers)
        {
            var qualifierQualifierValue = ActionHandlersTranslator.GetReasonQualifiers(reason);
            qualifiers.Add(new Qualifier(ActionQualifierName.ChallengeType, qualifierQualifierValue));
        }

        private static void SetCallerQualifiers(ChallengeCaller caller, List<Qualifier> qualifiers)
        {
            var qualifierQualifierValue = ActionHandlersTranslator.GetCallerQualifiers(caller);
            qualifiers.Add(new Qualifier(ActionQualifierName.RequestedBy, qualifierQualifierValue));
        }
    }
}
