/*
 * Keeps VAR review messages and the action messages they review in step: inserting, editing or
 * deleting a review writes the review's own message and then rewrites the reviewed action's Var
 * qualifier, subtype, score effect and linked actions. A review points at its reviewed action
 * through ParentMessageId, where 0 means none. Whether a review overturned its action is read back
 * from a Complete subtype plus an "overturned" Outcome qualifier. Reviewed actions are re-edited
 * through the card, goal, penalty and shootout edit methods, using values taken from the action
 * log aggregator. The same part also confirms actions by domain id and reorders groups of
 * messages, restamping and re-sequencing each message a move shifts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue
    {
        /// <summary>
        /// Sets the VarReason qualifier from the translated reason, or removes it when the reason
        /// is null, so an edit that clears the reason leaves no stale value behind.
        /// </summary>
        private void UpdateVarReason(ActionMessage varMessage, VarReason? reason)
        {
            if (reason != null)
                varMessage.AddOrChangeQualifierValue(ActionQualifierName.VarReason, EventTranslator.Translate(reason.Value));
            else
                varMessage.RemoveQualifier(ActionQualifierName.VarReason);
        }

        /// <summary>
        /// Removes a review and undoes its effect on the reviewed action, choosing the undo path by
        /// whether the review had overturned that action.
        /// </summary>
        public void DeleteVar(int varActionDomainId, DateTime actualTimeUtc)
        {
            // The review message is fetched before DeleteVarMessageIfExists runs, so its parent
            // link and qualifiers can still be read afterwards.
            var varMessage = GetActionMessage(DomainToDwhMappingKey.CreateVarKey(varActionDomainId));
            DeleteVarMessageIfExists(varActionDomainId, actualTimeUtc);

            // A parent id of 0 means the review was not linked to any action, so there is nothing
            // further to undo.
            if (varMessage.ParentMessageId == 0)
                return;
            
            var actionUnderReviewMessage = _gameActionMessages.Get(varMessage.ParentMessageId);
            // A qualifier with any name but the value "overturned" counts. A null qualifier list
            // makes the expression null, which != true treats as not overturned.
            if (varMessage.Qualifiers?.Any(q => q.Value == "overturned") != true)
            {
                // Not overturned: the stands path restores goal scoring if needed, the Var
                // qualifier is dropped, and the action's change is logged.
                DeleteVarFromAction(varActionDomainId, actionUnderReviewMessage);
                LogUpdatedMessage(actionUnderReviewMessage, actualTimeUtc);
            }
            else
            {
                // Overturned: the action is re-edited from its current action-log state with no
                // VAR outcome.
                UpdateActionDueVarChange(actionUnderReviewMessage, null, actualTimeUtc);
            }
        }

        /// <summary>
        /// Re-edits a reviewed action through its type-specific edit method. Every argument is
        /// rebuilt from the current action log entry, so only the VAR outcome changes. Types other
        /// than red and yellow cards, goals, penalty kicks and shootout kicks fall through the
        /// switch untouched.
        /// </summary>
        private void UpdateActionDueVarChange(ActionMessage actionWhichWasOverturned, VarOutcome? varOutcome, DateTime updateTimeUtc)
        {
            // The message is mapped back to its domain id because the action log and the edit
            // methods are keyed by domain id.
            var actionId = _gameActionMessages.GetDomainId(actionWhichWasOverturned);
            switch (actionWhichWasOverturned.ActionType)
            {
                case ActionType.CardRed:
                case ActionType.CardYellow:
                {
                    var cardAction = _actionLogAggregator.GetAction<Booking>(FixtureId, actionId);
                    EditBooking(actionId, cardAction.CardType, cardAction.Reason, cardAction.Time, updateTimeUtc,
                        cardAction.TeamId, cardAction.TeamMemberId, varOutcome);
                    break;
                }
                case ActionType.Goal:
                {
                    var goalAction = _actionLogAggregator.GetAction<Goal>(FixtureId, actionId);
                    EditGoal(actionId, updateTimeUtc, goalAction.Time,
                        goalForTeamId: goalAction.GoalForTeam,
                        scorerTeamId: goalAction.Scorer?.TeamId, scorerPlayerId: goalAction.Scorer?.PlayerId,
                        pitchLocation: EventTranslator.Translate(goalAction.ShotTakenFrom), goalNetSection: goalAction.GoalNetSection,
                        scoringBodyPart: goalAction.ScoringBodyPart,
                        assistedByTeamId: goalAction.Assist?.TeamId, assistedByPlayerId: goalAction.Assist?.PlayerId,
                        secondAssistPlayerId: goalAction.SecondAssist?.PlayerId, description: goalAction.Description,
                        varOutcome: varOutcome);
                    break;
                }
                case ActionType.PenaltyKick:
                {
                    var penaltyAwardedAction = _actionLogAggregator.GetAction<Penalty>(FixtureId, actionId);
                    // The taken time falls back to the award time when the penalty has no separate
                    // taken time recorded.
                    EditPenalty(actionId, updateTimeUtc, penaltyAwardedAction.Time, penaltyAwardedAction.PenaltyAwardedTeam,
                        foulLocation: EventTranslator.Translate(penaltyAwardedAction.Location), penaltyAwardedAction.FoulCommitterId,
                        penaltyAwardedAction.Reason, penaltyAwardedAction.FoulAgainstPlayerId,
                        penaltyAwardedAction.PenaltyTakerId, penaltyAwardedAction.TakenGameTime ?? penaltyAwardedAction.Time,
                        penaltyAwardedAction.Outcome, penaltyAwardedAction.WasSaved, penaltyAwardedAction.OutcomeZone,
                        penaltyAwardedAction.RetakeCount, penaltyAwardedAction.Description, penaltyAwardedAction.CausedByAction?.Id);
                    break;
                }
                case ActionType.ShootoutKick:
                {
                    var penaltyKickAction = _actionLogAggregator.GetAction<PenaltyShootoutKick>(FixtureId, actionId);
                    EditPenaltyShootout(actionId, updateTimeUtc, penaltyKickAction.Team, penaltyKickAction.PlayerId, penaltyKickAction.Outcome,
                        penaltyKickAction.Section, penaltyKickAction.WasSaved, penaltyKickAction.RetakeCount, penaltyKickAction.Description, varOutcome);
                    break;
                }
            }
        }

        /// <summary>
        /// Records a new review message and, when a reviewed action is named, marks that action
        /// complete and applies the outcome. Example: an ActionOverturned review of a goal logs the
        /// review, sets the goal's Var qualifier to "complete" and its subtype to VarOverturned,
        /// logs the goal update, and then deletes the goal's assist, shot and comment messages.
        /// </summary>
        public void InsertVar(int domainGameActionId, int? actionUnderReviewDomainId, GameTime gameTime, TeamId teamId, VarOutcome outcome, VarReason? reason, GameActionRelativePosition position, DateTime insertTime)
        {
            // A null reviewed id gives a standalone review whose parent id is 0.
            var actionUnderReviewMessage = actionUnderReviewDomainId != null
                ? GetReviewableActionByDomainId( actionUnderReviewDomainId.Value )
                : null;

            var varMessage = CreateVarMessage(gameTime, actionUnderReviewMessage?.Id, insertTime);
            varMessage.TeamNumber = EventTranslator.Translate( teamId );
            UpdateVarReason(varMessage, reason);

            UpdateScore();
            UpdatePenaltyShootoutScore();

            ConfirmAction(varMessage);
            // Setting the outcome also moves the subtype from Start, which CreateVarMessage set,
            // to Complete.
            UpdateVarMessageOutcome(varMessage, outcome);

            // The review is stored under its own VAR key so that later edits and deletes can find
            // it by the review's domain id.
            LogInsertedMessage(varMessage, insertTime, DomainToDwhMappingKey.CreateVarKey(domainGameActionId), position.GameActionId, position.Order);
            
            if (actionUnderReviewMessage != null )
            {
                UpdateActionWithVarComplete(domainGameActionId, actionUnderReviewMessage, outcome);
                LogUpdatedMessage(actionUnderReviewMessage, insertTime);
                // Linked actions are removed only on an overturn; DeleteLinkedActionsAfterVar
                // repeats this check itself.
                if (outcome == VarOutcome.ActionOverturned)
                    DeleteLinkedActionsAfterVar(actionUnderReviewDomainId.Value, outcome, actionUnderReviewMessage, insertTime);
            }
        }

        /// <summary>
        /// Re-applies a review's clock, outcome and reason, then handles a change of reviewed
        /// action. A newly targeted action is re-edited with the outcome. A dropped target loses
        /// its Var qualifier and is re-edited with no outcome.
        /// </summary>
        public void EditVar(int domainActionId, int? actionUnderReviewDomainId, VarOutcome outcome, VarReason? reason, TimeSpan gameTime, DateTime editTime)
        {
            ActionMessage varReviewMessage = GetActionMessage( DomainToDwhMappingKey.CreateVarKey( domainActionId ) );
            varReviewMessage.Clock = gameTime.ToDwhGameTime();

            UpdateVarMessageOutcome(varReviewMessage, outcome);
            ConfirmAction(varReviewMessage);
            UpdateVarReason(varReviewMessage, reason);

            // The flag makes UpdateVar log the review edit at most once per call, however many
            // branches request it.
            bool varUpdated = false;
            void UpdateVar()
            {
                if(varUpdated)
                    return;

                varUpdated = true; 
                LogEditedMessage(varReviewMessage, editTime);
            }

            if (varReviewMessage.ParentMessageId != 0)
            {
                var previousActionUnderReview = _gameActionMessages.Get(varReviewMessage.ParentMessageId);
                // A null new id never equals the stored domain id, so clearing the target always
                // takes the change branch.
                if (_gameActionMessages.GetDomainId(previousActionUnderReview) != actionUnderReviewDomainId)
                {
                    if (actionUnderReviewDomainId.HasValue)
                    {
                        // Re-pointing the review to another action logs the review first and then
                        // re-edits the new action with the outcome.
                        ActionMessage actionUnderReview = GetReviewableActionByDomainId(actionUnderReviewDomainId.Value);
                        varReviewMessage.ParentMessageId = actionUnderReview.Id;

                        //Update only ref ID
                        UpdateVar();
                        UpdateActionDueVarChange(actionUnderReview, outcome, editTime);
                    }
                    else
                    {
                        // With no new target, the review becomes standalone.
                        varReviewMessage.ParentMessageId = 0;
                    }

                    // The previous target is cleared in both cases. UpdateVar does nothing here if
                    // the review was already logged above.
                    RemoveVarReviewQualifier(previousActionUnderReview);
                    //Update only ref ID
                    UpdateVar();
                    UpdateActionDueVarChange(previousActionUnderReview, null, editTime);
                }
                else
                {
                    // Same target: the action is re-edited with the new outcome before the review
                    // edit is logged.
                    UpdateActionDueVarChange(previousActionUnderReview, outcome, editTime);
                    UpdateVar();
                }
            }
            else if (actionUnderReviewDomainId.HasValue)
            {
                // A review that had no target gains one. Unlike the re-point branch, the action is
                // first marked complete and given the outcome's subtype and score effect.
                ActionMessage actionUnderReview = GetReviewableActionByDomainId(actionUnderReviewDomainId.Value);
                UpdateActionWithVarComplete(domainActionId, actionUnderReview, outcome);
               
                varReviewMessage.ParentMessageId = actionUnderReview.Id;
                //Update only ref ID
                UpdateVar();
                UpdateActionDueVarChange(actionUnderReview, outcome, editTime);
                
            }
            else
            {
                UpdateVar();//need to update var when there is no change in actionId
            }
        }

        /// <summary>
        /// Penalty actions are stored under a separate penalty-awarded key, so the action log
        /// entry's type decides which key locates the reviewed message.
        /// </summary>
        private ActionMessage GetReviewableActionByDomainId(int domainActionId)
        {
            var action = _actionLogAggregator.GetAction(FixtureId, domainActionId);
            var key = action is Penalty
                ? DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainActionId)
                : new DomainToDwhMappingKey(domainActionId);

            return GetActionMessage(key);
        }

        /// <summary>
        /// The message starts with subtype Start and no team. A null parent is stored as 0, which
        /// every check here treats as having no parent.
        /// </summary>
        private ActionMessage CreateVarMessage(GameTime gameTime, int? parentMessageId, DateTime actualTimeUtc)
        {
            var varMessage = Extensions.CreateMessage( ActionType.VarReview, ActionSubtype.Start, gameTime, actualTimeUtc, TeamId.None );
            varMessage.ParentMessageId = parentMessageId ?? 0;
            return varMessage;
        }

        /// <summary>
        /// IsVarActionOverturned reads exactly this subtype and Outcome qualifier pair.
        /// </summary>
        private void UpdateVarMessageOutcome(ActionMessage varReviewMessage, VarOutcome varOutcome)
        {
            varReviewMessage.SubType = ActionSubtype.Complete;
            varReviewMessage.AddOrChangeQualifierValue(ActionQualifierName.Outcome, EventTranslator.Translate(varOutcome));
        }

        private void DeleteVarMessageIfExists(int actionId, DateTime actualTimeUtc)
        {
            var dwhActionId = DomainToDwhMappingKey.CreateVarKey(actionId);
            LogDeletedMessageIfExists(dwhActionId, actualTimeUtc );
        }

        /// <summary>
        /// The Var qualifier holds "review" while a review is pending. UpdateActionWithVarComplete
        /// overwrites it with "complete" under the same qualifier name.
        /// </summary>
        private void AddVarReviewQualifier(ActionMessage actionMessage)
        {
            actionMessage.AddOrChangeQualifierValue(ActionQualifierName.Var, "review");
        }

        private void RemoveVarReviewQualifier(ActionMessage actionMessage)
        {
            actionMessage.RemoveQualifier(ActionQualifierName.Var);
        }

        /// <summary>
        /// ActionStands leaves the action standing. Any other outcome
        /// apart from ActionOverturned only sets the "complete" marking.
        /// </summary>
        private void UpdateActionWithVarComplete(int varActionDomainId, ActionMessage actionMessage, VarOutcome varOutcome)
        {
            actionMessage.AddOrChangeQualifierValue(ActionQualifierName.Var, "complete");

            if (varOutcome == VarOutcome.ActionOverturned)
                UpdateActionVarOverturned(varActionDomainId, actionMessage);

            if (varOutcome == VarOutcome.ActionStands)
                UpdateActionVarStands(varActionDomainId, actionMessage);
        }

        /// <summary>
        /// Runs the stands path first so an overturned goal's score effect and own-goal marker are
        /// undone, then drops the Var qualifier entirely.
        /// </summary>
        private void DeleteVarFromAction(int varActionDomainId, ActionMessage actionMessage)
        {
            UpdateActionVarStands(varActionDomainId, actionMessage);
            actionMessage.RemoveQualifier(ActionQualifierName.Var);
        }

        /// <summary>
        /// Deletes messages derived from an overturned action. Example: overturning goal 42 deletes
        /// the first assist, second assist, shot and comment messages keyed from 42. A second
        /// yellow instead deletes the red card linked under 42's own key.
        /// </summary>
        private void DeleteLinkedActionsAfterVar(int domainActionId, VarOutcome varOutcome, ActionMessage actionMessage, DateTime actualTimeUtc)
        {
            if (varOutcome != VarOutcome.ActionOverturned)
                return;

            if (actionMessage.IsSecondYellow())
                LogDeletedLinkedAction(new DomainToDwhMappingKey(domainActionId), ActionType.CardRed, actualTimeUtc);

            if (actionMessage.ActionType == ActionType.Goal)
            {
                LogDeletedAction(DomainToDwhMappingKey.CreateGoalFirstAssistKey(domainActionId), actualTimeUtc);
                LogDeletedAction(DomainToDwhMappingKey.CreateGoalSecondAssistKey(domainActionId), actualTimeUtc);
                LogDeletedAction(DomainToDwhMappingKey.CreateShotResultingGoalKey(domainActionId), actualTimeUtc);
                //goal comment always applies to original goal
                LogDeletedAction(DomainToDwhMappingKey.CreateGoalCommentKey(domainActionId), actualTimeUtc);
            }

            if (actionMessage.ActionType == ActionType.PenaltyKick)
            {
                DeletePenaltyActionsOnVarOverturned(domainActionId, actualTimeUtc);
                // The penalty is detached from its parent after its related actions are deleted.
                actionMessage.ParentMessageId = 0;
            }

            if (actionMessage.ActionType == ActionType.ShootoutKick)
            {
                DeletePenaltyShootoutSaveIfExists(domainActionId, actualTimeUtc);
                LogDeletedAction(DomainToDwhMappingKey.CreatePenaltyShootoutKickCommentKey(domainActionId), actualTimeUtc );
            }
        }

        /// <summary>
        /// Gives an overturned action its overturned state: shootout kicks become unsuccessful
        /// retakes, and every other type gets subtype VarOverturned.
        /// </summary>
        private void UpdateActionVarOverturned(int varActionDomainId, ActionMessage actionMessage)
        {
            var isReviewedActionOverturned = IsVarActionOverturned(varActionDomainId);
            if (actionMessage.ActionType == ActionType.Goal)
            {
                // UpdateScore runs only while the stored review for this VAR id does not already
                // read overturned.
                if(!isReviewedActionOverturned)
                    UpdateScore(); //var overturned so we need to make other action count   
                
                // The own-goal subtype is kept as a WasOwnGoal qualifier before the subtype is
                // overwritten below, so that fact survives the overturn.
                if (actionMessage.SubType == ActionSubtype.OwnGoal)
                    actionMessage.AddQualifier( ActionQualifierName.WasOwnGoal );
            }

            if (actionMessage.ActionType == ActionType.ShootoutKick)
            {
                actionMessage.Success = false;
                actionMessage.SubType = ActionSubtype.Retaken;
            }
            else
                actionMessage.SubType = ActionSubtype.VarOverturned;
        }

        /// <summary>
        /// Undoes overturn effects specific to goals: the score is recomputed when the stored
        /// review reads overturned, and the WasOwnGoal marker is removed. The subtype is not
        /// changed here.
        /// </summary>
        private void UpdateActionVarStands(int varActionDomainId, ActionMessage actionMessage)
        {
            var isReviewedActionOverturned = IsVarActionOverturned(varActionDomainId);
            if (actionMessage.ActionType == ActionType.Goal)
            {
                if (isReviewedActionOverturned)
                    UpdateScore(); //var stands so we need to make this action count  
                
                actionMessage.RemoveQualifier( ActionQualifierName.WasOwnGoal );
            }
        }

        private bool IsVarActionOverturned(int varActionDomainId)
        {
            var varMessage = GetActionMessage( DomainToDwhMappingKey.CreateVarKey( varActionDomainId ) );

            return IsVarActionOverturned( varMessage );
        }
        
        /// <summary>
        /// A missing review is not overturned. A review still at Start never counts, even if it
        /// carries an overturned Outcome qualifier.
        /// </summary>
        private bool IsVarActionOverturned( ActionMessage varReviewMessage )
        {
            if (varReviewMessage == null)
                return false;

            return
                varReviewMessage.SubType == ActionSubtype.Complete
                && varReviewMessage.ContainsQualifier( ActionQualifierName.Outcome, "overturned" );
        }

        private bool IsActionOverturned(int actionMessageId)
        {
            var varReviewMessage = GetVarForAction( actionMessageId );
            return IsVarActionOverturned( varReviewMessage);
        }
        
        /// <summary>
        /// Returns the first review whose parent is this action, or null when there is none, which
        /// IsActionOverturned reads as not overturned.
        /// </summary>
        private ActionMessage GetVarForAction( int actionMessageId )
        {
            var actionMessage = _gameActionMessages.Get(actionMessageId);
            return _gameActionMessages.GetActions(ActionType.VarReview)
                .FirstOrDefault(var => var.ParentMessageId == actionMessage.Id);
        }

        private bool HasVar(int actionMessageId)
        {
            var actionMessage = _gameActionMessages.Get(actionMessageId);
            return _gameActionMessages.GetActions(ActionType.VarReview)
                .Any(var => var.ParentMessageId == actionMessage.Id);
        }

        /// <summary>
        /// Confirms every message stored under the domain id, not only the master message.
        /// </summary>
        public void ConfirmGameAction(int domainActionId, DateTime eventTimeUtc)
        {
            //NOTE: This doesn't take multiple GameActions into account (returns from GetActionMessagesByDomainId may not be from teh same fixture provider).
            var actionMessages = GetActionMessagesByDomainId(domainActionId);
            foreach (var actionMessage in actionMessages)
            {
                ConfirmGameAction( actionMessage, eventTimeUtc );
            }
        }

        //internal for testing
        internal void ConfirmGameAction(ActionMessage message, DateTime eventTimeUtc)
        {
            // Null and already-confirmed messages are skipped, so no redundant update is logged.
            if( message == null || message.IsConfirmed())              
                return;
            
            ConfirmAction(message);

            LogUpdatedMessage(message, eventTimeUtc);
        }

        /// <summary>
        /// Moves the master messages of the given events to just before or just after the target
        /// event, keeping them together. It then restamps and re-sequences each message the move
        /// shifted.
        /// </summary>
        public void MoveGameEvents(int targetDomainId, int[] eventGameEventIds, RelativeOrder direction, DateTime movedTimeUtc)
        {
            //1. Find the message to move after.
            var actionsMovedAfter = new List<ActionMessage>();

            // Only master messages are moved, and the set drops duplicate ids that repeated event
            // ids would produce.
            var ids = new HashSet<int>(eventGameEventIds.SelectMany(id => _gameActionMessages.GetAllByDomainId(id)
                .Where(a => a.IsMasterMessage())
                .Select(a => a.Id)));

            int? messageIdToMoveAfter = GetTargetIdToMoveAfter(targetDomainId, direction);

            // A request to move events relative to one of themselves is ignored.
            if (ids.Contains(messageIdToMoveAfter ?? 0))
                return;

            //2. Modify the message to be in the appropriate order. 
            foreach (var id in ids)
            {
                actionsMovedAfter.AddRange(_gameActionMessages.MoveAfter(messageIdToMoveAfter, id));
                // Chaining places each moved message after the previous one. With target T and ids
                // A and B, the resulting order is T, A, B.
                messageIdToMoveAfter = id;//allow chaining update to go forward
            }

            //3. Update the aggregate score
            foreach (var actionMessage in actionsMovedAfter)
            {
                Extensions.SetEditedTime(actionMessage, movedTimeUtc.ToUniversalTime());
                // Each shifted message is flagged as a system edit, and its running score is
                // recomputed for its new position.
                actionMessage.IsSystemEdit = true;

                SetCurrentScore(actionMessage);

                //4. Append a new message.
                var sequenceMessage = (ActionMessage) actionMessage.Clone();
                // A clone carrying the new edited time is appended as a sequence message,
                // recording the shifted message in its new place.
                Extensions.SetEditedTime(sequenceMessage, movedTimeUtc.ToUniversalTime());
                AddSequenceMessage(sequenceMessage);
            }
        }

        /// <summary>
        /// Fetch the id of the action message to move the now moving action after 
        /// based upon the direction requested.  If direction is after simply return
        /// the last action id in the sequence which has the same domain ids.  If 
        /// direction is before query the previous master id of the first action
        /// in the sequence, and move after it.
        /// </summary>
        /// <param name="targetDomainId">Domain id of sequence target message.</param>
        /// <param name="direction">Whether to move before or after the target id's action message.</param>
        /// <returns>Dwh id to move actions after.</returns>
        private int? GetTargetIdToMoveAfter(int targetDomainId, RelativeOrder direction)
        {
            var actionMessages = _gameActionMessages.GetAllByDomainId(targetDomainId);
            int? messageIdToMoveAfter;
            if (direction == RelativeOrder.After)
            {
                // When the target has no master message, the last message of any kind is used
                // instead.
                messageIdToMoveAfter =
                    (actionMessages.LastOrDefault(a => a.IsMasterMessage()) ??
                     actionMessages.Last())
                    .Id;
            }
            else
            {
                var firstActionId = actionMessages.FirstOrDefault(a => a.IsMasterMessage())?.Id;
                // Moving before the target means moving after the master action that precedes the
                // target's first master message, or its first message when it has no master
                // message.
                messageIdToMoveAfter = firstActionId.HasValue
                    ? _gameActionMessages.GetPreviousMasterAction(firstActionId.Value).Id
                    : _gameActionMessages.GetPreviousMasterAction(actionMessages[0].Id).Id;
            }

            return messageIdToMoveAfter;
        }
    }
}
