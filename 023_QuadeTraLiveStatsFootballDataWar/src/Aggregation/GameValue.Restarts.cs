/*
 * Turns restart-type actions (goalkeeper changes, corners, throw-ins and goal kicks) and VAR
 * reviews into action messages for the data warehouse stream, each stored under a mapping key
 * built from the domain action id. For corners, throw-ins and goal kicks, a "conceded" message is
 * logged for the opponent of the team passed in. A separate "taken" message, keyed by the same
 * domain id with the Taken subtype, is linked to it through ParentMessageId and credited to the
 * team passed in. Add methods log live events, Insert methods place messages at a relative
 * position, Edit methods rewrite both messages and Delete methods remove the taken child before
 * the conceded parent. VAR methods link a review message to the reviewed action through
 * ParentMessageId and push outcome changes onto that action.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using ActionSubtype = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.ActionSubtype;
using ActionType = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.ActionType;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;


namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Returns true when playerId matches either team's goalkeeper in the players-on-pitch
        /// snapshot taken just before the given substitution action of this fixture.
        /// </summary>
        private bool CheckIfPlayerIsGoalKeeper(int domainSubstitutionId, int playerId)
        {
            var player = _playersOnPitchCalculator.GetPlayersOnPitchBeforeAction(FixtureId, domainSubstitutionId);
            return player.TeamOneGoalkeeper == playerId || player.TeamTwoGoalkeeper == playerId;
        }

        /// <summary>
        /// A keeper change becomes two messages: FromPlayer for the leaving keeper and ToPlayer for
        /// the entering one. Each gets its own mapping key derived from the same domain action id,
        /// so either half can be looked up or deleted later. Passing true for isConfirmed logs both
        /// with IsPossible false.
        /// </summary>
        internal void AddGoalKeeperChanged(
            int domainActionId,
            GameTime gameTime,
            DateTime actualTimeUtc,
            int goalKeeperEnteringId,
            int goalKeeperLeavingId,
            TeamId teamId)
        {
            AddKeeperChange(ActionSubtype.FromPlayer, gameTime, actualTimeUtc, teamId,
                goalKeeperLeavingId, DomainToDwhMappingKey.CreateKeeperChangeFromKey(domainActionId), true);

            AddKeeperChange(ActionSubtype.ToPlayer, gameTime, actualTimeUtc, teamId,
                goalKeeperEnteringId, DomainToDwhMappingKey.CreateKeeperChangeToKey(domainActionId), true);
        }

        /// <summary>
        /// Both halves are inserted at the same GameActionId and Order. Goalkeeper statistics are
        /// then recalculated from the From message's Id, because later actions may now be credited
        /// to a different keeper.
        /// </summary>
        internal void InsertGoalKeeperChange(
            int domainActionId,
            GameTime gameTime,
            DateTime insertedTimeUTc,
            int goalKeeperEnteringId,
            int goalKeeperLeavingId,
            TeamId teamId,
            GameActionRelativePosition position)
        {
            var actionFrom = InsertKeeperChange(ActionSubtype.FromPlayer,
                gameTime, teamId, goalKeeperLeavingId, insertedTimeUTc, position,
                DomainToDwhMappingKey.CreateKeeperChangeFromKey(domainActionId));

            InsertKeeperChange(ActionSubtype.ToPlayer,
                gameTime, teamId, goalKeeperEnteringId, insertedTimeUTc, position,
                DomainToDwhMappingKey.CreateKeeperChangeToKey(domainActionId));

            // The From message is returned by InsertKeeperChange so that its Id can seed the
            // recalculation.
            RecalculateGoalKeeperStatistics(actionFrom.Id, insertedTimeUTc);
        }

        /// <summary>
        /// Both mapping keys are rebuilt from the one domain id, mirroring how AddGoalKeeperChanged
        /// and InsertGoalKeeperChange stored the pair.
        /// </summary>
        internal void DeleteGoalKeeperChange(int domainActionId, DateTime deletedTimeUtc)
        {
            var keeperChangeFromKey = DomainToDwhMappingKey.CreateKeeperChangeFromKey(domainActionId);
            var keeperChangeToKey = DomainToDwhMappingKey.CreateKeeperChangeToKey(domainActionId);

            var actionFrom = _gameActionMessages.GetByDomainId(keeperChangeFromKey);

            // The From message is looked up and statistics are recalculated from its Id before
            // either half is logged as deleted.
            RecalculateGoalKeeperStatistics(actionFrom.Id, deletedTimeUtc);
            LogDeletedAction(keeperChangeFromKey, deletedTimeUtc);
            LogDeletedAction(keeperChangeToKey, deletedTimeUtc);
        }

        /// <summary>
        /// IsPossible is the inverse of isConfirmed. The callers in this class pass true, so keeper
        /// changes logged here are never marked as possible.
        /// </summary>
        private void AddKeeperChange(
            ActionSubtype actionSubtype,
            GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId teamId,
            int playerId,
            DomainToDwhMappingKey mappingKey,
            bool isConfirmed)
        {
            var actionMessage =
                Extensions.CreateMessage(ActionType.KeeperChange, actionSubtype, gameTime, actualTimeUtc, teamId);

            actionMessage.PlayerId = playerId;
            actionMessage.IsPossible = !isConfirmed;

            LogCreatedMessage(actionMessage, mappingKey);
        }

        /// <summary>
        /// Unlike AddKeeperChange, this always sets IsPossible false and returns the message so its
        /// Id can be used by the caller.
        /// </summary>
        private ActionMessage InsertKeeperChange(
            ActionSubtype actionSubtype,
            GameTime gameTime,
            TeamId teamId,
            int playerId,
            DateTime insertedTimeUtc,
            GameActionRelativePosition position,
            DomainToDwhMappingKey mappingKey)
        {
            var actionMessage = Extensions.CreateMessage(ActionType.KeeperChange, actionSubtype, gameTime, insertedTimeUtc, teamId);

            actionMessage.PlayerId = playerId;
            actionMessage.IsPossible = false;

            LogInsertedMessage(actionMessage, insertedTimeUtc, mappingKey, position.GameActionId, position.Order);
            return actionMessage;
        }

        /// <summary>
        /// The game is resumed at the corner's game time before the message is built. The conceded
        /// message is credited to the opponent: a corner for team one is logged as conceded by team
        /// two.
        /// </summary>
        public void AddCorner(int domainCornerId, GameTime gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            ResumeInterruptedGame(gameTime.Time, actualTimeUtc);

            var cornerMessage = Extensions.CreateMessage(ActionType.Corner, ActionSubtype.Conceded,
                gameTime, actualTimeUtc, teamId.Opponent());

            // IsPossible is left to SetDefaultPossibleFlag rather than set explicitly here.
            SetDefaultPossibleFlag(cornerMessage);

            // Area is fixed to Defensive for the conceding team's message.
            cornerMessage.Area = ActionArea.Defensive;

            LogCreatedMessage(cornerMessage, DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainCornerId));
        }

        /// <summary>
        /// The location arrives after AddCorner and is written onto the conceded message found
        /// through the conceded-or-awarded key.
        /// </summary>
        public void AddCornerLocation(int domainCornerId, Location location, DateTime utcEventTime)
        {
            var cornerMessage = GetActionMessage(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainCornerId));

            cornerMessage.SetPitchLocation(location);
            LogUpdatedMessage(cornerMessage, utcEventTime);
        }

        /// <summary>
        /// Team, clock, location and area of the conceded message are overwritten. The taken
        /// message is then edited, or created if missing, using takenTime, takenLocation and teamId
        /// itself rather than its opponent.
        /// </summary>
        public void EditCorner(int domainCornerId, Location concededLocation, DateTime editTimeUtc, TeamId teamId, 
            TimeSpan concededTime, TimeSpan takenTime, Location takenLocation)
        {
            var cornerMessage = GetActionMessage(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainCornerId));
            cornerMessage.TeamNumber = EventTranslator.Translate(teamId.Opponent());
            cornerMessage.Clock = concededTime.ToDwhGameTime();
            cornerMessage.SetPitchLocation(concededLocation);
            cornerMessage.Area = ActionArea.Defensive;

            LogEditedMessage(cornerMessage, editTimeUtc);
            LogTakenEditMessage(domainCornerId, teamId, takenTime, takenLocation,
                editTimeUtc, cornerMessage);
        }

        /// <summary>
        /// The conceded message is logged first and then passed on, because a newly created taken
        /// message takes its Period, PeriodType and Id (as parent) from it.
        /// </summary>
        public void InsertCorner(int domainCornerId, Location concededLocation, DateTime insertTimeUtc,
            GameTime gameTime, TeamId teamId, Location takenLocation, TimeSpan takenGameTime, 
            GameActionRelativePosition gameActionRelativePosition)
        {
            var cornerMessage = Extensions.CreateMessage(ActionType.Corner, ActionSubtype.Conceded, gameTime,
                insertTimeUtc, teamId.Opponent());
            cornerMessage.SetPitchLocation(concededLocation);
            cornerMessage.Area = ActionArea.Defensive;

            LogInsertedMessage(cornerMessage, insertTimeUtc, DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainCornerId),
                gameActionRelativePosition.GameActionId, gameActionRelativePosition.Order);

            LogTakenEditMessage(domainCornerId, teamId, takenGameTime, takenLocation,
                insertTimeUtc, cornerMessage);
        }

        /// <summary>
        /// The message is fetched first so it can be passed to LogDeletedMessage after its taken
        /// child has been removed.
        /// </summary>
        public void DeleteCorner(int domainId, DateTime deleteTimeUtc)
        {
            var cornerMessage = GetActionMessage(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainId));

            DeleteTakenMessage(domainId, deleteTimeUtc);

            LogDeletedMessage(cornerMessage, deleteTimeUtc);
        }

        /// <summary>
        /// No Area is set here. A throw-in's area depends on its location, so it is assigned once
        /// AssignThrowInLocation receives that location.
        /// </summary>
        public void AddThrowIn(int domainThrowInId, GameTime gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            ResumeInterruptedGame(gameTime.Time, actualTimeUtc);

            var throwInMessage = Extensions.CreateMessage(ActionType.ThrowIn, ActionSubtype.Conceded,
                gameTime, actualTimeUtc, teamId.Opponent());

            LogCreatedMessage(throwInMessage, DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainThrowInId));
        }

        public void AssignThrowInLocation(int domainThrowInId, Location location, DateTime eventTimeUtc)
        {
            var throwInMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey
                .CreateConcededOrAwardedActionKey(domainThrowInId));

            throwInMessage.SetPitchLocation(location);
            // Area is derived from the conceding team's number and the location, using the
            // overload without period information.
            throwInMessage.Area = GetActionArea(throwInMessage.TeamNumber, location);
            LogUpdatedMessage(throwInMessage, eventTimeUtc);
        }
        
        /// <summary>
        /// Same shape as EditCorner, except the area is recomputed from team, period, period type
        /// and the new pitch location instead of being fixed.
        /// </summary>
        public void EditThrowIn(int domainThrowInId, DateTime editTimeUtc, TeamId teamId, TimeSpan concededTime, TimeSpan takenTime,
            Location takenLocation, Location pitchLocation)
        {
            var throwInMessage = GetActionMessage(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainThrowInId));
            throwInMessage.TeamNumber = EventTranslator.Translate(teamId.Opponent());
            throwInMessage.Clock = concededTime.ToDwhGameTime();
            throwInMessage.SetPitchLocation(pitchLocation);
            throwInMessage.Area = GetActionArea(throwInMessage.TeamNumber, throwInMessage.Period, throwInMessage.PeriodType, pitchLocation);

            LogEditedMessage(throwInMessage, editTimeUtc);
            LogTakenEditMessage(domainThrowInId, teamId, takenTime, takenLocation,
                editTimeUtc, throwInMessage);
        }

        /// <summary>
        /// The area uses the period and period type that CreateMessage copied from concededTime
        /// onto the message.
        /// </summary>
        public void InsertThrowIn(int domainThrowInId, DateTime insertTimeUtc, 
            TeamId teamId, GameTime concededTime, TimeSpan takenTime, Location takenLocation,
            Location pitchLocation, GameActionRelativePosition position)
        {
            var throwInMessage = Extensions.CreateMessage(ActionType.ThrowIn,ActionSubtype.Conceded, concededTime, insertTimeUtc, teamId.Opponent());
            throwInMessage.SetPitchLocation(pitchLocation);
            throwInMessage.Area = GetActionArea(throwInMessage.TeamNumber, throwInMessage.Period, throwInMessage.PeriodType, pitchLocation);
            LogInsertedMessage(throwInMessage, insertTimeUtc,  DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainThrowInId), position.GameActionId, position.Order);

            LogTakenEditMessage(domainThrowInId, teamId, takenTime,
                takenLocation, insertTimeUtc, throwInMessage);
        }

        /// <summary>
        /// The taken child is deleted before the conceded parent, the same order as in
        /// DeleteCorner.
        /// </summary>
        public void DeleteThrowIn(int throwInDomainId, DateTime deleteTimeUtc)
        {
            var throwInMessage = GetActionMessage(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(throwInDomainId));
            DeleteTakenMessage(throwInDomainId, deleteTimeUtc);
            LogDeletedMessage(throwInMessage, deleteTimeUtc);
        }


        /// <summary>
        /// Area is fixed to Offensive for the message credited to the opponent of teamId.
        /// </summary>
        public void AddGoalKick(int domainKickId, GameTime gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            ResumeInterruptedGame(gameTime.Time, actualTimeUtc);

            var goalKickMessage = Extensions.CreateMessage(ActionType.GoalKick, ActionSubtype.Conceded,
                gameTime, actualTimeUtc, teamId.Opponent());

            goalKickMessage.Area = ActionArea.Offensive;

            LogCreatedMessage(goalKickMessage, DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainKickId));
        }

        /// <summary>
        /// Only the location is set; the fixed Offensive area from AddGoalKick is kept.
        /// </summary>
        internal void AssignGoalKickPitchLocation(int domainGoalKickId, DateTime eventTime, Location pitchLocation)
        {
            var goalKickMessage = _gameActionMessages
                .GetByDomainId(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainGoalKickId));

            goalKickMessage.SetPitchLocation(pitchLocation);

            LogUpdatedMessage(goalKickMessage, eventTime);
        }
        
        /// <summary>
        /// gameTime is the conceded clock, and takenTime and takenLocation go to the taken message.
        /// Note that the parameter order differs from the corner and throw-in edits.
        /// </summary>
        public void EditGoalKick(int domainActionId, TeamId teamId, Location takenLocation, 
            TimeSpan takenTime, TimeSpan gameTime, DateTime editTimeUtc, Location pitchLocation)
        {
            var goalKickMessage = GetActionMessage(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId));

            goalKickMessage.TeamNumber = EventTranslator.Translate(teamId.Opponent());
            goalKickMessage.Clock = gameTime.ToDwhGameTime();
            goalKickMessage.SetPitchLocation(pitchLocation);
            goalKickMessage.Area = ActionArea.Offensive;

            LogEditedMessage(goalKickMessage, editTimeUtc);

            LogTakenEditMessage(domainActionId, teamId, takenTime, takenLocation,
                editTimeUtc, goalKickMessage);
        }

        /// <summary>
        /// The taken message is written after the conceded one is inserted, so a new taken message
        /// can link to it.
        /// </summary>
        public void InsertGoalKick(int domainActionId, TeamId teamId, Location takenLocation,
            TimeSpan takenTime, GameTime gameTime, DateTime insertedTimeUtc, Location pitchLocation, GameActionRelativePosition position)
        { 
            var goalKickMessage = Extensions.CreateMessage(ActionType.GoalKick, ActionSubtype.Conceded, gameTime, insertedTimeUtc, teamId.Opponent());
            goalKickMessage.TeamNumber = EventTranslator.Translate(teamId.Opponent());
            goalKickMessage.SetPitchLocation(pitchLocation);
            goalKickMessage.Area = ActionArea.Offensive;

            LogInsertedMessage(goalKickMessage, insertedTimeUtc, DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId), position.GameActionId, position.Order);

             LogTakenEditMessage(domainActionId, teamId, takenTime, takenLocation, insertedTimeUtc, goalKickMessage);
        }

        /// <summary>
        /// Unlike corners and throw-ins, the conceded message is deleted by key through
        /// LogDeletedAction without being fetched first.
        /// </summary>
        public void DeleteGoalKick(int gameActionId, DateTime deleteTimeUtc)
        {
            DeleteTakenMessage(gameActionId, deleteTimeUtc);
            LogDeletedAction(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(gameActionId), deleteTimeUtc);
        }

        /// <summary>
        /// Looks for an existing taken message under (domainActionId, Taken). If one is found, its
        /// team, clock, location and area are rewritten. Otherwise a new one is built in the
        /// conceded message's phase at takenTime and linked to it by ParentMessageId. Example: a
        /// corner conceded by team two in period 2 yields a taken message for team one in period 2.
        /// </summary>
        private void LogTakenEditMessage(int domainActionId, TeamId teamId, TimeSpan takenTime,
            Location takenLocation, DateTime editTimeUtc, ActionMessage concededActionMessage)
        {
            var takenMessage = GetActionMessage(new DomainToDwhMappingKey(domainActionId,
                ActionSubtype.Taken));

            if (takenMessage != null)
            {
                LogTakenEditMessage(takenMessage, EventTranslator.Translate(teamId),
                    takenTime.ToDwhGameTime(), takenLocation, editTimeUtc);
            }
            else
            {
                var phase = new Phase(concededActionMessage.Period, concededActionMessage.PeriodType);
                takenMessage = Extensions.CreateMessage(concededActionMessage.ActionType, ActionSubtype.Taken,
                    new GameTime(phase, takenTime), editTimeUtc, teamId);

                takenMessage.ParentMessageId = concededActionMessage.Id;

                takenMessage.SetPitchLocationWhereCompleted(takenLocation);

                // The completed location is set before the area is derived from it.
                takenMessage.Area = GetActionArea(takenMessage.TeamNumber, takenMessage.Period, takenMessage.PeriodType, takenLocation);
                LogCreatedLinkedMessage(takenMessage, new DomainToDwhMappingKey(domainActionId,
                    ActionSubtype.Taken), 1, true);
            }
        }

        /// <summary>
        /// Records the live taking of a restart. An existing taken message is edited but keeps its
        /// current team number. Otherwise a new one is created under the same Taken key.
        /// </summary>
        public void TakeAction(int domainActionId, GameTime gameTime, 
            Location location, DateTime actualTimeUtc)
        {
            var actionToTakeKey =
                new DomainToDwhMappingKey(domainActionId, ActionSubtype.Taken);
            var actionToTake = GetActionMessage(actionToTakeKey);

            if (actionToTake != null)
            {
                LogTakenEditMessage(actionToTake, actionToTake.TeamNumber, gameTime.Time, location, actualTimeUtc);
            }
            else
            {
                var actionToTakenFrom = GetActionMessage(DomainToDwhMappingKey
                    .CreateConcededOrAwardedActionKey(domainActionId));

                // If the parent was logged as Conceded, the taker is its opponent; otherwise the
                // parent's own team is used. Example: a conceded message for team two gives a
                // taken message for team one, while an awarded one for team one stays with team
                // one.
                var teamId = actionToTakenFrom.SubType == ActionSubtype.Conceded
                    ? actionToTakenFrom.GetOpponentTeamNumber()
                    : actionToTakenFrom.TeamNumber;

                var takenTranslatedTeamId = EventTranslator.Translate(teamId!);

                actionToTake = Extensions.CreateMessage(actionToTakenFrom.ActionType, ActionSubtype.Taken, gameTime, actualTimeUtc, takenTranslatedTeamId);
                actionToTake.SetPitchLocationWhereCompleted(location);
                actionToTake.Area = GetActionArea(takenTranslatedTeamId, location);
                // The link to the parent is what ties the taken message to its conceded or awarded
                // action.
                actionToTake.ParentMessageId = actionToTakenFrom.Id;

                LogCreatedLinkedMessage(actionToTake, actionToTakeKey, 1, false);
            }
        }

        /// <summary>
        /// Only the Taken key is needed because the taken message shares the restart's domain id.
        /// </summary>
        private void DeleteTakenMessage(int domainActionId, DateTime deleteTimeUtc)
        {
            var takenActionMappingKey = new DomainToDwhMappingKey(domainActionId, ActionSubtype.Taken);
            LogDeletedAction(takenActionMappingKey, deleteTimeUtc);
        }

        /// <summary>
        /// The team arrives already translated and the clock already formatted. The area is
        /// recomputed from the new team and location within the message's current period.
        /// </summary>
        private void LogTakenEditMessage(ActionMessage takenMessage, int? teamId, string takenTime,
            Location takenLocation, DateTime editTimeUtc)
        {
            takenMessage.TeamNumber = teamId;
            takenMessage.Clock = takenTime;
            takenMessage.SetPitchLocationWhereCompleted(takenLocation);
            takenMessage.Area = GetActionArea(teamId, takenMessage.Period, takenMessage.PeriodType, takenLocation);
            
            LogEditedMessage(takenMessage, editTimeUtc);
        }

        /// <summary>
        /// A null or empty description removes any comment stored under mappingKey. Otherwise the
        /// comment is created as a linked message if missing, or its text and timing are refreshed
        /// from the parent. That way the comment keeps following the parent when the parent's clock
        /// changes. An existing comment's ParentMessageId is not changed.
        /// </summary>
        private void HandleComment(string description, DateTime editTimeUtc, ActionMessage parentMessage,
            DomainToDwhMappingKey mappingKey)
        {
            if (string.IsNullOrEmpty(description))
            {
                LogDeletedAction(mappingKey, editTimeUtc);
                return;
            }

            var commentMessage = _gameActionMessages.GetByDomainId(mappingKey);

            if (commentMessage == null)
            {
                commentMessage = CreateCommentMessage(description, parentMessage);
                LogCreatedLinkedMessage(commentMessage, mappingKey, 1, true);
            }
            else
            {
                commentMessage.Value = description;
                commentMessage.Period = parentMessage.Period;
                commentMessage.PeriodType = parentMessage.PeriodType;
                commentMessage.Clock = parentMessage.Clock;
                commentMessage.TimeActual = parentMessage.TimeActual;
                LogEditedMessage(commentMessage, editTimeUtc);
            }
        }

        /// <summary>
        /// The comment takes its period, clock and actual time from the parent and points back to
        /// it by Id. Success is set to true and SubType to None.
        /// </summary>
        private static ActionMessage CreateCommentMessage(string description, ActionMessage parentMessage)
        {
            return new ActionMessage
            {
                ActionType = ActionType.Comment,
                SubType = ActionSubtype.None,
                Value = description,
                Success = true,
                Period = parentMessage.Period,
                PeriodType = parentMessage.PeriodType,
                Clock = parentMessage.Clock,
                TimeActual = parentMessage.TimeActual,
                ParentMessageId = parentMessage.Id
            };
        }
        
        /// <summary>
        /// The review starts with no team (default TeamId); AssignVarTeam sets it later. Success is
        /// set to true and the possible flag follows the default rule.
        /// </summary>
        public void AddVar(int domainActionId, GameTime gameTime, DateTime actualTimeUtc)
        {
            var actionMessage = Extensions.CreateMessage(ActionType.VarReview, ActionSubtype.Start, gameTime, actualTimeUtc, (TeamId) default!);
            actionMessage.Success = true;
           
            SetDefaultPossibleFlag(actionMessage);

            LogCreatedMessage(actionMessage, DomainToDwhMappingKey.CreateVarKey(domainActionId));
        }
        
        /// <summary>
        /// ParentMessageId links the VAR message to the action under review, and default means no
        /// link. A null actionUnderReviewDomainId unlinks the review. The VAR message is relinked
        /// and logged first. Then the previously reviewed action loses its VAR qualifier and is
        /// updated, and the new one gains the qualifier and is logged. Example: moving a review
        /// from action A to B strips A and tags B.
        /// </summary>
        public void AssignVar(int domainActionId, int? actionUnderReviewDomainId, DateTime actualTimeUtc)
        {
            var varMessage = GetActionMessage(DomainToDwhMappingKey.CreateVarKey(domainActionId));
            var newActionMessage = actionUnderReviewDomainId == null
                ? null
                : GetReviewableActionByDomainId(actionUnderReviewDomainId.Value);
            
            // The old target is read before ParentMessageId is overwritten; afterwards it could no
            // longer be found.
            var oldActionMessage = varMessage.ParentMessageId == default
                ? null
                : _gameActionMessages.Get(varMessage.ParentMessageId);

            varMessage.ParentMessageId = newActionMessage?.Id ?? default;
            
            LogUpdatedMessage(varMessage, actualTimeUtc);

            if (oldActionMessage != null)
            {
                RemoveVarReviewQualifier(oldActionMessage);
                UpdateActionDueVarChange(oldActionMessage, null, actualTimeUtc);
            }
           
            if (newActionMessage != null)
            {                
                AddVarReviewQualifier(newActionMessage);
                varMessage.ParentMessageId = newActionMessage.Id;
                LogUpdatedMessage(newActionMessage, actualTimeUtc);
            }           
        }
        
        /// <summary>
        /// Only a linked review changes another action. In that case the reviewed action is updated
        /// with the outcome, its linked actions are deleted according to the outcome, the penalty
        /// shootout score is recomputed and the action is logged. The VAR message's own outcome is
        /// always updated and logged last.
        /// </summary>
        public void AssignVarOutcome(int domainActionId, VarOutcome varOutcome, DateTime actualTimeUtc)
        {
            var varMessage = GetActionMessage(DomainToDwhMappingKey.CreateVarKey(domainActionId));

            if (varMessage.ParentMessageId != default)
            {
                var reviewedActionMessage = _gameActionMessages.Get(varMessage.ParentMessageId);

                UpdateActionWithVarComplete(domainActionId, reviewedActionMessage, varOutcome);
                
                // The reviewed action's domain id is needed because DeleteLinkedActionsAfterVar
                // works from it rather than from the message.
                var reviewedActionGameActionId = _gameActionMessages.GetDomainId(reviewedActionMessage);
                
                DeleteLinkedActionsAfterVar(reviewedActionGameActionId, varOutcome, reviewedActionMessage, actualTimeUtc);

                UpdatePenaltyShootoutScore();

                LogUpdatedMessage(reviewedActionMessage, actualTimeUtc);
            }

            UpdateVarMessageOutcome(varMessage, varOutcome);
            LogUpdatedMessage(varMessage, actualTimeUtc);
        }

        /// <summary>
        /// The team is translated from the domain TeamId, replacing the default team set in AddVar.
        /// </summary>
        public void AssignVarTeam(int domainActionId, TeamId teamId, DateTime actualTimeUtc)
        {
            var varMessage = GetActionMessage(DomainToDwhMappingKey.CreateVarKey(domainActionId));
            varMessage.TeamNumber = EventTranslator.Translate(teamId);
            LogUpdatedMessage(varMessage, actualTimeUtc);
        }
        
        /// <summary>
        /// Only the reason is changed; the link and outcome stay as they were.
        /// </summary>
        public void AssignVarReason(int domainActionId, VarReason reason, DateTime actualTimeUtc)
        {
            var varMessage = GetActionMessage(DomainToDwhMappingKey.CreateVarKey(domainActionId));
            UpdateVarReason(varMessage, reason);
            LogUpdatedMessage(varMessage, actualTimeUtc);
        }
    }
}
