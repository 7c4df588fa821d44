/*
 * Converts timeout game actions into live stream timeout actions, reusing one live stream action
 * per game action and refreshing it on each call. The timeout type becomes the subtype and the
 * start/end stage becomes a qualifier. A message is sent only when the action log update reports a
 * change.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class TimeoutHandler : GameActionHandler
    {
        public TimeoutHandler(LiveStreamContext context) : base(context)
        {
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            TimeoutAction actionDetails = (TimeoutAction)gameAction;
            ActionSubtype subtype = GetTimeoutSubtype(actionDetails.TimeoutType);
            LiveStreamAction actionMessage = GetOrAddLiveStreamAction(actionDetails, ActionType.Timeout, timeActual);
            actionMessage.ActionSubtype = subtype;
            actionMessage.TeamNumber = MapTeamNumber(actionDetails.TeamId);
            actionMessage.Qualifiers = GetQualifiers(actionDetails.TimeoutSubtype);
            // Unlike substitutions, timeouts are published before their workflow finishes and are
            // flagged as possible until it does.
            actionMessage.IsPossible = !((GameAction)actionDetails).IsWorkflowFinished;
            bool isUpdated = LiveStreamActionLog.Update(actionMessage);
            if (isUpdated)
            {
                AddActionMessage(actionMessage);
            }
        }

        /// <summary>
        /// Team timeouts, and any type not listed, map to Facultative.
        /// </summary>
        private ActionSubtype GetTimeoutSubtype(TimeoutType type)
        {
            switch (type)
            {
                case TimeoutType.Team:
                    return ActionSubtype.Facultative;
                case TimeoutType.Technical:
                    return ActionSubtype.Technical;
                case TimeoutType.Media:
                    return ActionSubtype.Media;
                default:
                    return ActionSubtype.Facultative;
            }
        }

        /// <summary>
        /// The Start and End stages each add one qualifier, and any other stage yields an empty
        /// list.
        /// </summary>
        private List<Qualifier> GetQualifiers(TimeoutSubtype subtype)
        {
            List<Qualifier> qualifiers = new List<Qualifier>();

            switch (subtype)
            {
                case TimeoutSubtype.Start:
                    qualifiers.Add(new Qualifier(ActionQualifierName.Start));
                    break;
                case TimeoutSubtype.End:
                    qualifiers.Add(new Qualifier(ActionQualifierName.End));
                    break;
            }

            return qualifiers;
        }
    }
}
