/*
 * Turns a sanction game action into live-stream entries. These are a sanction entry with team,
 * pno, outcome qualifier and subtype, an optional substitution child, and an optional point child
 * with a court-switch child under it. Handle builds the sanction entry first. It then adds or
 * deletes the substitution child, depending on whether both the sanctioned and substituted-in
 * player ids are set, and handles the point last. The fixture's shared value supplies player pnos
 * and the next game action in the log, and entries are announced only when
 * LiveStreamActionLog.Update returns true.
 */
using System;
using System.Collections.Generic;

using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class SanctionHandler : GameActionHandler
    {
        private readonly ISharedActionAggregator _sharedActionAggregator;

        public SanctionHandler(
            LiveStreamContext context,
            ISharedActionAggregator sharedActionAggregator)
            : base(context)
        {
            _sharedActionAggregator = sharedActionAggregator;
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            // The cast throws InvalidCastException if any other action type reaches this handler.
            var sanction = (SanctionAction)gameAction;
            var sanctionAction = HandleSanction(sanction, timeActual);
            // A substitution needs both player ids; if either is missing, a substitution child
            // left by an earlier handling is deleted so it no longer shows.
            if (sanction.SubstitutedInPlayerId != null && sanction.SanctionedPlayerId != null)
            {
                var sharedValue = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
                // Pnos go into the qualifiers as strings. Tracing the calls, the sanctioned
                // player's pno is passed as subIn, forwarded as playerOutId, and lands in the Out
                // qualifier; the substituted-in player's pno lands in the In qualifier.
                var subOutPno = sharedValue.Setup.GetPlayerPnoById(sanction.SanctionedPlayerId.Value).ToString();
                var subInPno = sharedValue.Setup.GetPlayerPnoById(sanction.SubstitutedInPlayerId.Value).ToString();
                HandleSubstitution(sanctionAction, sanction.SanctionedTeamId, subOutPno, subInPno, timeActual);
            }
            else
            {
                if (sanctionAction.ChildActions.ContainsKey(ActionType.Substitution))
                    Delete(sanctionAction.ChildActions[ActionType.Substitution], timeActual);
            }
            // Sanctions without a point award none. Unlike the rally handler, an existing point or
            // court switch is not removed here.
            if (sanction.Point == null)
                return;
            var pointAction = HandlePoint(sanctionAction, sanction.Point.AwardedTo, timeActual);
            // A court switch is attached to the point only when the next action in the shared log
            // after this sanction is a court switch.
            if (_sharedActionAggregator.GetSharedValue(Context.FixtureId).ActionLog.GetNextGameAction(sanction.Id) is CourtSwitchAction)
                HandleCourtSwitch(pointAction, timeActual);
        }
        
        private LiveStreamAction HandleSanction(SanctionAction sanction, DateTime timeActual)
        {
            // Reuses or creates the sanction entry, so every field set below overwrites what an
            // earlier handling of the same sanction stored.
            var sanctionAction = GetOrAddLiveStreamAction(sanction, ActionType.Sanction, timeActual);
            sanctionAction.TeamNumber = MapTeamNumber(sanction.SanctionedTeamId);
            var qualifiers = GetSanctionQualifiers(sanction.SanctionOutcome);
            sanctionAction.Qualifiers = qualifiers;
            sanctionAction.ActionSubtype = GetSanctionSubtype(sanction.SanctionFor);
            // The entry stays marked possible until the sanction's workflow is finished.
            sanctionAction.IsPossible = !sanction.IsWorkflowFinished;
            // Pno is set only for a player sanction; for a team sanction a reused entry keeps
            // whatever pno it already had.
            if (sanction.SanctionedPlayerId != null)
            {
                var sharedValue = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
                sanctionAction.Pno = sharedValue.Setup.GetPlayerPnoById(sanction.SanctionedPlayerId.Value);
            }
            if (LiveStreamActionLog.Update(sanctionAction))
                AddActionMessage(sanctionAction);
            return sanctionAction;
        }

        private LiveStreamAction HandleSubstitution(LiveStreamAction sanctionAction,
            TeamId sanctionedTeamId,
            string subIn,
            string subOut,
            DateTime timeActual)
        {
            // Reused on each call, so the team and both qualifiers are replaced when the
            // substituted players change.
            var action = GetOrAddChildAction(sanctionAction, ActionType.Substitution, timeActual);
            action.ActionSubtype = ActionSubtype.None;
            action.TeamNumber = MapTeamNumber(sanctionedTeamId);
            action.Qualifiers = GetSubstitutionQualifiers(subIn, subOut);
            if (LiveStreamActionLog.Update(action))
                AddActionMessage(action);
            return action;
        }

        private LiveStreamAction HandlePoint(
            LiveStreamAction parentAction,
            TeamId winnerTeamId,
            DateTime timeActual)
        {
            // The point is a child of the sanction entry, and its team is the team the point was
            // awarded to.
            var action = GetOrAddChildAction(parentAction, ActionType.Point, timeActual);
            action.ActionSubtype = ActionSubtype.None;
            action.TeamNumber = MapTeamNumber(winnerTeamId);
            if (LiveStreamActionLog.Update(action))
                AddActionMessage(action);
            return action;
        }

        private void HandleCourtSwitch(
            LiveStreamAction pointAction,
            DateTime timeActual)
        {
            // The switch hangs under the point with subtype Switch and no team number.
            var action = GetOrAddChildAction(pointAction, ActionType.Court, timeActual);
            action.ActionSubtype = ActionSubtype.Switch;
            if (LiveStreamActionLog.Update(action))
                AddActionMessage(action);
        }

        /// <summary>
        /// A null or unlisted target maps to None, while Team and Player map one to one.
        /// </summary>
        private ActionSubtype GetSanctionSubtype(SanctionFor? sanctionFor)
        {
            if (sanctionFor == null)
                return ActionSubtype.None;
            switch (sanctionFor)
            {
                case SanctionFor.Team:
                    return ActionSubtype.Team;
                case SanctionFor.Player:
                    return ActionSubtype.Player;
                default:
                    return ActionSubtype.None;
            }
        }

        /// <summary>
        /// Returns an empty list for a null or unlisted outcome and otherwise exactly one qualifier
        /// naming the outcome; assigning it replaces any qualifiers from an earlier handling.
        /// </summary>
        private List<Qualifier> GetSanctionQualifiers(SanctionOutcome? outcome)
        {
            var qualifiers = new List<Qualifier>();
            if (outcome != null)
            {
                switch (outcome)
                {
                    case SanctionOutcome.Warning:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Warning));
                        break;
                    case SanctionOutcome.Penalty:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Penalty));
                        break;
                    case SanctionOutcome.Expulsion:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Expulsion));
                        break;
                    case SanctionOutcome.Disqualification:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Disqualification));
                        break;
                }
            }
            return qualifiers;
        }

        /// <summary>
        /// Always returns two qualifiers, Out first and then In, each carrying the string it was
        /// given.
        /// </summary>
        private List<Qualifier> GetSubstitutionQualifiers(string playerOutId, string playerInId)
        {
            var qualifierOut = new Qualifier(ActionQualifierName.Out, playerOutId);
            var qualifierIn = new Qualifier(ActionQualifierName.In, playerInId);
            return new List<Qualifier> { qualifierOut, qualifierIn };
        }
    }
}
