/*
 * Shared base for live-stream handlers that turn scoresheet events into LiveStreamAction records
 * and outgoing ActionMessage objects through one LiveStreamContext. Actions are found or created
 * in the context's action log, using the context's id map to translate game action ids, and
 * related team or per-type child actions are linked to a parent by id. Every action message goes
 * through SetCurrentInformation, which stamps the current gameset and scores from the context,
 * before it is registered in the message sequence log. Context state must therefore be updated
 * before a message is added if that message should reflect it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers
{
    public abstract class BaseMessageHandler
    {
        protected LiveStreamContext Context { get; }
        protected LiveStreamActionLog LiveStreamActionLog => Context.LiveStreamActionLog;
        /// <summary>
        /// Both shortcuts read through Context, so handlers built on the same context share one
        /// action log and one game-action-to-live-stream id map.
        /// </summary>
        protected Dictionary<Guid, Guid> LiveStreamActionIdMap => Context.LiveStreamActionIdMap;

        protected BaseMessageHandler(LiveStreamContext context)
        {
            Context = context;
        }

        /// <summary>
        /// Does nothing here; subclasses may override it to reset their own state.
        /// </summary>
        public virtual void Clear()
        {
        }
        
        /// <summary>
        /// The new action gets a fresh id and copies period number, period type, gameset clock and
        /// IsPossible from the source action. It is added to the log, but the caller must store the
        /// link.
        /// </summary>
        private LiveStreamAction CreateAndAddLinkedAction(LiveStreamAction action, ActionType actionType,
            DateTime updateTimeUtc)
        {
            var newAction = CreateBaseLiveStreamAction(Guid.NewGuid(), actionType, updateTimeUtc);
            newAction.PeriodNumber = action.PeriodNumber;
            newAction.PeriodType = action.PeriodType;
            newAction.GamesetClock = action.GamesetClock;
            newAction.IsPossible = action.IsPossible;
            LiveStreamActionLog.Add(newAction);

            return newAction;
        }
        
        protected LiveStreamAction GetOrAddLiveStreamAction(GameAction gameAction,
            ActionType actionType, DateTime updateTimeUtc)
        {
            // The factory runs only when the game action id has no entry, so repeated updates of
            // one game action reach the same log entry.
            var actionKey = LiveStreamActionIdMap.GetOrAdd(gameAction.Id, _ => Guid.NewGuid());
            LiveStreamActionLog.TryGetValue(actionKey, out var liveStreamAction);
            // A first call creates the action with updateTimeUtc as its actual time. Later calls
            // only set TimeEditedUtc and ignore actionType.
            if (liveStreamAction == null)
            {
                liveStreamAction = CreateBaseLiveStreamAction(actionKey, actionType, updateTimeUtc);
                liveStreamAction.PeriodNumber = gameAction.GamesetNumber;
                liveStreamAction.GamesetClock = gameAction.GamesetClock;
                LiveStreamActionLog.Add(liveStreamAction);
            }
            else
            {
                liveStreamAction.TimeEditedUtc = updateTimeUtc;
            }

            return liveStreamAction;
        }

        protected LiveStreamAction GetOrAddRelatedTeamAction(LiveStreamAction actionToRelate, ActionType actionType,
            DateTime updateTimeUtc)
        {
            // A related action is created both when no link is stored and when the stored id is
            // missing from the log. The source action is then updated in the log so the new link
            // is kept.
            if (!actionToRelate.RelatedTeamActionId.HasValue ||
                !LiveStreamActionLog.TryGetValue(actionToRelate.RelatedTeamActionId.Value, out var relatedAction))
            {
                relatedAction = CreateAndAddLinkedAction(actionToRelate, actionType, updateTimeUtc);
                actionToRelate.RelatedTeamActionId = relatedAction.Id;
                LiveStreamActionLog.Update(actionToRelate);
            }
            else
            {
                relatedAction.TimeEditedUtc = updateTimeUtc;
            }

            return relatedAction;
        }
        
        protected LiveStreamAction GetOrAddChildAction(LiveStreamAction parentAction,
            ActionType actionType, DateTime updateTimeUtc)
        {
            // Child actions are keyed by action type, so a parent holds at most one child of each
            // type. A missing or dangling id creates a new child and updates the parent.
            if (!parentAction.ChildActions.ContainsKey(actionType) ||
                !LiveStreamActionLog.TryGetValue(parentAction.ChildActions[actionType], out var childAction))
            {
                childAction = CreateAndAddLinkedAction(parentAction, actionType, updateTimeUtc);
                parentAction.ChildActions[actionType] = childAction.Id;
                LiveStreamActionLog.Update(parentAction);
            }
            else
            {
                childAction.TimeEditedUtc = updateTimeUtc;
            }
            
            return childAction;
        }

        protected void AddActionMessage(LiveStreamAction action)
        {
            var actionMessage = new ActionMessage
            {
                ActionType = action.ActionType,
                SubType = action.ActionSubtype,
                ActionNumber = action.ActionNumber,
                Success = action.Success,
                TeamNumber = action.TeamNumber,
                Pno = action.Pno,
                Clock = action.GamesetClock,
                Period = action.PeriodNumber,
                PeriodType = action.PeriodType,
                TimeActual = action.TimeActualUtc,
                EditedUtc = action.TimeEditedUtc,
                InsertedUtc = action.TimeInsertedUtc,
                DeletedUtc = action.TimeDeletedUtc,
                Qualifiers = action.Qualifiers.ToList(),
                IsPossible = action.IsPossible
            };

            AddActionMessage(actionMessage);
        }

        protected void AddActionMessage(ActionMessage actionMessage)
        {
            // Stamping runs before registration so the registered message carries the context's
            // current period and scores.
            SetCurrentInformation(actionMessage);
            AddSequenceMessage(actionMessage);
        }

        protected LiveStreamAction CreateBaseLiveStreamAction(Guid id, ActionType actionType, DateTime timeActual)
        {
            return new LiveStreamAction(id, actionType)
            {
                TimeActualUtc = timeActual
            };
        }
        
        protected ActionMessage CreateBaseActionMessage(ActionType actionType, DateTime timeActual,
            TimeSpan gameClock)
        {
            return new ActionMessage
            {
                ActionType = actionType,
                Clock = gameClock,
                TimeActual = timeActual
            };
        }

        protected void AddSequenceMessage(IdMessageBase message)
        {
            Context.MessageSequenceLog.RegisterMessage(message);
        }
        
        private void SetCurrentInformation(ActionMessage actionMessage)
        {
            // A Period of 0 is replaced by the current gameset number; for example, Period 0 with
            // CurrentGamesetNumber 3 becomes 3, while Period 2 stays 2.
            if (actionMessage.Period == 0)
            {
                actionMessage.Period = Context.CurrentGamesetNumber;
            }
            // PeriodType is overwritten with GameSet whatever the caller set, and the four scores
            // are sent as strings.
            actionMessage.PeriodType = PeriodType.GameSet;
            actionMessage.TeamOneSetScore = Context.TeamOneSetScore.ToString();
            actionMessage.TeamTwoSetScore = Context.TeamTwoSetScore.ToString();
            actionMessage.TeamOneScore = Context.TeamOneScore.ToString();
            actionMessage.TeamTwoScore = Context.TeamTwoScore.ToString();
        }

        /// <summary>
        /// TeamOne maps to team 1, TeamTwo to team 2, and null or any other value to null.
        /// </summary>
        protected static int? MapTeamNumber(TeamId? teamId)
        {
            switch (teamId)
            {
                case TeamId.TeamOne:
                    return 1;
                case TeamId.TeamTwo:
                    return 2;
                default:
                    return null;
            }
        }
    }
}
