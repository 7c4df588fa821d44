/*
 * Turns goal, assist, kick-off-after-scoring and free-kick events into action messages in the
 * game's message log, keyed by DomainToDwhMappingKey variants built from the source event's domain
 * id. A goal owns several dependent messages under derived keys: a preceding shot (skipped for own
 * goals), first and second assists, and a comment. Insert, edit and delete keep that family
 * consistent. The EditGoal overloads funnel into one core method after the goal subtype is
 * resolved. Kick-off messages link to the scoring message through ParentMessageId, and
 * RemoveKickOffFromScoring clears that link when the goal goes away.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using System;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;


namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Brings the goal's NoAssist qualifier in line with whether a first-assist player is
        /// given, logging an update only when the qualifier actually changes. It then creates,
        /// updates or deletes the assist message itself through AddAssist.
        /// </summary>
        internal void AddFirstAssist(int goalDomainId, TeamId teamId, int? playerId, DateTime eventTimeUtc)
        {
            var goalMessage = GetActionMessage(new DomainToDwhMappingKey(goalDomainId));

            var hasNoAssistQualifier = goalMessage.ContainsQualifier(ActionQualifierName.NoAssist);

            // With a player but the qualifier present, the qualifier is removed. With no player
            // and the qualifier absent, it is added. The other two combinations already agree, so
            // nothing is logged for the goal.
            if (playerId.HasValue && hasNoAssistQualifier)
            {
                goalMessage.RemoveQualifier(ActionQualifierName.NoAssist);
                LogUpdatedMessage(goalMessage, eventTimeUtc);
            }
            else if (playerId == null && !hasNoAssistQualifier)
            {
                goalMessage.AddQualifier(ActionQualifierName.NoAssist);
                LogUpdatedMessage(goalMessage, eventTimeUtc);
            }

            // The first and second assists use different derived keys, so each has its own message
            // under the same goal.
            AddAssist(goalDomainId, teamId, playerId, eventTimeUtc, DomainToDwhMappingKey.CreateGoalFirstAssistKey(goalDomainId));
        }

        internal void AddSecondAssist(int goalDomainId, TeamId teamId, int? playerId, DateTime eventTimeUtc)
        {
            AddAssist(goalDomainId, teamId, playerId, eventTimeUtc, DomainToDwhMappingKey.CreateGoalSecondAssistKey(goalDomainId));
        }

        /// <summary>
        /// Applies an assist change to the message stored under mappingKey: update it when a player
        /// is given, delete it when the player is cleared, or create it linked to the goal when
        /// none exists yet.
        /// </summary>
        private void AddAssist(int goalDomainId, TeamId teamId, int? playerId, DateTime eventTimeUtc, DomainToDwhMappingKey mappingKey)
        {
            var message = _gameActionMessages.GetByDomainId(mappingKey);
            if (message is not null && playerId is not null)
            {
                message.PlayerId = playerId;
                message.TeamNumber = EventTranslator.Translate(teamId);
                LogUpdatedMessage(message, eventTimeUtc);
                return;
            }

            // At this point a message exists but playerId is null, so the assist is removed.
            if (message is not null)
            {
                LogDeletedMessage(mappingKey, eventTimeUtc);
                return;
            }

            // With no stored message and no team, there is nothing to create.
            if (teamId == TeamId.None) { return; }

            var goalMessage = GetActionMessage(new DomainToDwhMappingKey(goalDomainId));
            // The new assist copies timing from the goal message and points its ParentMessageId at
            // the goal's Id, so the goal message must already be in the log.
            message = CreateAssist(teamId, playerId, goalMessage);
            LogCreatedLinkedMessage(message, mappingKey, 1, false);
        }

        /// <summary>
        /// Builds an assist that mirrors the goal's period, period type, clock and actual time and
        /// is linked to it as parent. A null teamId becomes the default TeamId value before
        /// translation.
        /// </summary>
        private static ActionMessage CreateAssist(TeamId? teamId, int? playerId, ActionMessage goalMessage)
        {
            return new ActionMessage
            {
                ActionType = ActionType.Assist,
                Success = true,
                Period = goalMessage.Period,
                PeriodType = goalMessage.PeriodType,
                Clock = goalMessage.Clock,
                TimeActual = goalMessage.TimeActual,
                ParentMessageId = goalMessage.Id,
                TeamNumber = EventTranslator.Translate(teamId.GetValueOrDefault()),
                PlayerId = playerId
            };
        }

        /// <summary>
        /// Entry point for edits that carry a VAR outcome. It sets or clears the Var qualifier and
        /// picks the subtype from the outcome instead of the stored overturned state.
        /// </summary>
        private void EditGoal(
            int goalDomainId,
            DateTime editTimeUtc,
            TimeSpan phaseTime,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            string? description,
            VarOutcome? varOutcome)
        {
            // Own goal means the scorer's team equals goalForTeamId. For example, goalFor A with
            // scorer A is an own goal, while goalFor A with scorer B is a normal goal. InsertGoal
            // reaches the same result by comparing with the opponent of goalForTeamId.
            var isOwnGoal = goalForTeamId == scorerTeamId;

            // An overturned VAR outcome takes precedence, so an overturned own goal is marked
            // GoalDisallowed, not OwnGoal.
            var goalSubtype = varOutcome == VarOutcome.ActionOverturned
                ? ActionSubtype.GoalDisallowed
                : isOwnGoal ? ActionSubtype.OwnGoal : ActionSubtype.None;

            var goalMessage = GetActionMessage(new DomainToDwhMappingKey(goalDomainId));

            // Any non-null outcome, including one that does not overturn the goal, marks the VAR
            // check as complete. A null outcome removes the qualifier entirely.
            if (varOutcome != null)
            {
                goalMessage.AddOrChangeQualifierValue(ActionQualifierName.Var, "complete");
            }
            else
            {
                goalMessage.RemoveQualifier(ActionQualifierName.Var);
            }

            EditGoal(goalDomainId, goalMessage, editTimeUtc, phaseTime, goalForTeamId, scorerTeamId, scorerPlayerId, pitchLocation, goalNetSection, scoringBodyPart, assistedByTeamId, assistedByPlayerId, secondAssistPlayerId, description, goalSubtype);
        }

        /// <summary>
        /// Public edit without VAR data. The disallowed state comes from IsActionOverturned on the
        /// stored goal message, so an earlier overturn survives a plain edit.
        /// </summary>
        public void EditGoal(
            int goalDomainId,
            DateTime editTimeUtc,
            TimeSpan phaseTime,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            string? description)
        {
            var goalMessage = GetActionMessage(new DomainToDwhMappingKey(goalDomainId));

            var isOwnGoal = goalForTeamId == scorerTeamId;

            var goalSubtype = IsActionOverturned(goalMessage.Id)
                                  ? ActionSubtype.GoalDisallowed
                                  : isOwnGoal ? ActionSubtype.OwnGoal : ActionSubtype.None;

            EditGoal(goalDomainId, goalMessage, editTimeUtc, phaseTime, goalForTeamId, scorerTeamId, scorerPlayerId, pitchLocation, goalNetSection, scoringBodyPart, assistedByTeamId, assistedByPlayerId, secondAssistPlayerId, description, goalSubtype);
        }

        /// <summary>
        /// Stores the resolved subtype on the goal before the core edit runs, because
        /// HandleShotResultingGoal reads SubType to decide whether a shot should exist.
        /// </summary>
        private void EditGoal(
            int goalDomainId,
            ActionMessage goalMessage,
            DateTime editTimeUtc,
            TimeSpan phaseTime,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            string? description,
            ActionSubtype goalSubtype)
        {
            goalMessage.SubType = goalSubtype;

            EditGoal(goalDomainId, goalMessage, editTimeUtc, phaseTime, goalForTeamId, scorerTeamId, scorerPlayerId, pitchLocation, goalNetSection, scoringBodyPart, assistedByTeamId, assistedByPlayerId, secondAssistPlayerId, description);
        }

        /// <summary>
        /// Core goal edit. It rewrites the goal's clock, team, player, location, area and
        /// qualifiers. It then either rebuilds the shot, assists and comment, or deletes all four
        /// when the goal is overturned.
        /// </summary>
        private void EditGoal(
            int goalDomainId,
            ActionMessage goalMessage,
            DateTime editTimeUtc,
            TimeSpan phaseTime,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            string? description)
        {
            UpdateScore();

            // An assist counts only when both a team and a player are given. The same test drives
            // the NoAssist qualifier here and in HandleGoalAssist.
            var isAssisted = assistedByTeamId != null && assistedByPlayerId != null;

            goalMessage.Clock = phaseTime.ToDwhGameTime();
            goalMessage.TeamNumber = EventTranslator.Translate(scorerTeamId);
            goalMessage.PlayerId = scorerPlayerId;
            goalMessage.SetPitchLocation(pitchLocation);
            goalMessage.Area = GetActionArea(goalMessage.TeamNumber, goalMessage.Period, goalMessage.PeriodType, pitchLocation);
            ConfirmAction(goalMessage);

            // GoalMouth and From are only added or changed here. A null argument leaves an
            // existing qualifier in place rather than removing it.
            if (goalNetSection != null)
            {
                goalMessage.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(goalNetSection.Value));
            }

            if (scoringBodyPart != null)
            {
                goalMessage.AddOrChangeQualifierValue(ActionQualifierName.From, EventTranslator.Translate(scoringBodyPart.Value));
            }

            if (isAssisted)
            {
                goalMessage.RemoveQualifier(ActionQualifierName.NoAssist);
            }
            else
            {
                goalMessage.AddQualifier(ActionQualifierName.NoAssist);
            }

            // Checked after the subtype was set by the caller, and used twice below: to skip the
            // shot rebuild and to delete the dependent messages.
            var goalOverturned = IsActionOverturned(goalMessage.Id);

            if (!goalOverturned)
            {
                var mappingKey = DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId);
                HandleShotResultingGoal(goalMessage, editTimeUtc, mappingKey, false);

                // The shot is read back after HandleShotResultingGoal so the goal's parent follows
                // it. It falls back to 0 when no shot is found under the key, as with own goals.
                var message = _gameActionMessages.GetByDomainId(mappingKey);
                goalMessage.ParentMessageId = message?.Id ?? 0;
            }

            // The goal is logged as edited before any dependent deletions, so it is recorded even
            // when the overturned branch returns early.
            LogEditedMessage(goalMessage, editTimeUtc);

            // An overturned goal keeps its own message, now GoalDisallowed, but loses its shot,
            // both assists and its comment.
            if (goalOverturned)
            {
                LogDeletedAction(DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId), editTimeUtc);
                LogDeletedAction(DomainToDwhMappingKey.CreateGoalFirstAssistKey(goalDomainId), editTimeUtc);
                LogDeletedAction(DomainToDwhMappingKey.CreateGoalSecondAssistKey(goalDomainId), editTimeUtc);
                LogDeletedAction(DomainToDwhMappingKey.CreateGoalCommentKey(goalDomainId), editTimeUtc);
                return;
            }

            // Both assists take assistedByTeamId. The second assist depends on that team and on
            // secondAssistPlayerId, and does not depend on the first assist player.
            HandleGoalAssist(goalMessage, assistedByTeamId, assistedByPlayerId, phaseTime, editTimeUtc, DomainToDwhMappingKey.CreateGoalFirstAssistKey(goalDomainId));
            HandleGoalAssist(goalMessage, assistedByTeamId, secondAssistPlayerId, phaseTime, editTimeUtc, DomainToDwhMappingKey.CreateGoalSecondAssistKey(goalDomainId));
            HandleComment(description, editTimeUtc, goalMessage, DomainToDwhMappingKey.CreateGoalCommentKey(goalDomainId));
        }

        /// <summary>
        /// Keeps the shot that precedes a goal in step with it. Own goals have no shot, so any
        /// existing one is deleted. Otherwise the shot is created if missing and its fields are
        /// copied from the goal.
        /// </summary>
        private void HandleShotResultingGoal(ActionMessage goalMessage, DateTime editTimeUtc, DomainToDwhMappingKey mappingKey, bool isSystemEdit)
        {
            if (goalMessage.SubType == ActionSubtype.OwnGoal)
            {
                LogDeletedMessageIfExists(mappingKey, editTimeUtc);
                return;
            }

            var shootMessage = _gameActionMessages.GetByDomainId(mappingKey);

            // Remembered before the null-coalescing assignment below, because afterwards
            // shootMessage is never null.
            var isInsertEdit = shootMessage == null;

            // A new shot starts with TeamId.None, but the team, player, clock, position and area
            // are overwritten from the goal on the next lines.
            shootMessage ??= Extensions.CreateMessage(ActionType.Shot, goalMessage.GetGameTime(), goalMessage.TimeActual, TeamId.None);
            shootMessage.Clock = goalMessage.Clock;
            shootMessage.X = goalMessage.X;
            shootMessage.Y = goalMessage.Y;
            shootMessage.TeamNumber = goalMessage.TeamNumber;
            shootMessage.PlayerId = goalMessage.PlayerId;
            shootMessage.Success = true;
            shootMessage.Area = goalMessage.Area;

            // Only GoalMouth is copied; the goal's From and NoAssist qualifiers stay on the goal
            // alone.
            if (goalMessage.TryGetQualifier(ActionQualifierName.GoalMouth, out var qualifier))
            {
                shootMessage.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, qualifier!.Value);
            }

            // A newly created shot is inserted with RelativeOrder.Before relative to
            // mappingKey.DomainId, so it is ordered ahead of the goal rather than appended.
            if (isInsertEdit)
            {
                LogInsertedMessage(shootMessage, editTimeUtc, mappingKey, mappingKey.DomainId, RelativeOrder.Before);
                return;
            }

            // System edits are logged as plain updates, and user edits as edited messages. The
            // only call in this file passes false.
            if (isSystemEdit)
            {
                LogUpdatedMessage(shootMessage, editTimeUtc);
                return;
            }

            LogEditedMessage(shootMessage, editTimeUtc);
        }

        /// <summary>
        /// Reconciles one assist message under mappingKey with the requested team and player. It
        /// creates, edits or deletes the message, or does nothing when there is no assist on either
        /// side.
        /// </summary>
        private void HandleGoalAssist(ActionMessage goalMessage, TeamId? assistedByTeamId, int? assistedByPlayerId, TimeSpan phaseTime, DateTime editTimeUtc, DomainToDwhMappingKey mappingKey)
        {
            var isAssisted = assistedByTeamId != null && assistedByPlayerId != null;
            var assistMessage = _gameActionMessages.GetByDomainId(mappingKey);

            if (assistMessage == null)
            {
                if (isAssisted)
                {
                    LogCreatedLinkedMessage(CreateAssist(assistedByTeamId, assistedByPlayerId, goalMessage), mappingKey, 1, true);
                }

                return;
            }

            // An edit also resets the assist's clock from phaseTime, so it follows the goal's new
            // clock.
            if (isAssisted)
            {
                assistMessage.TeamNumber = EventTranslator.Translate(assistedByTeamId!.Value);
                assistMessage.PlayerId = assistedByPlayerId;
                assistMessage.Clock = phaseTime.ToDwhGameTime();
                LogEditedMessage(assistMessage, editTimeUtc);
            }
            else
            {
                // An existing assist whose team or player was cleared is deleted.
                LogDeletedMessage(assistMessage, editTimeUtc);
            }
        }

        /// <summary>
        /// Inserts a new goal at a given position in the log, together with its shot (unless it is
        /// an own goal), up to two assists and an optional comment. The goal's own team comes from
        /// the opponent of goalForTeamId.
        /// </summary>
        public void InsertGoal(
            int goalDomainId,
            DateTime insertTimeUtc,
            GameTime gameTime,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            GameActionRelativePosition position,
            string? description)
        {
            // A null goalForTeamId leaves the goal team null. The own-goal test below then
            // compares the scorer's team number with whatever CreateMessage produced for a null
            // team.
            var goalActionTeamId = goalForTeamId.HasValue ? goalForTeamId.Value.Opponent() : (TeamId?)null;

            UpdateScore();

            var goalMessage = Extensions.CreateMessage(ActionType.Goal, gameTime, insertTimeUtc, goalActionTeamId);
            var shotMessage = Extensions.CreateMessage(ActionType.Shot, gameTime, insertTimeUtc, goalActionTeamId);

            goalMessage.SetPitchLocation(pitchLocation);
            shotMessage.SetPitchLocation(pitchLocation);

            var scorerTeamNumber = EventTranslator.Translate(scorerTeamId);
            // For example, goalFor A gives the goal team B. Scorer B is a normal goal, while
            // scorer A differs from B and makes an own goal.
            var isOwnGoal = scorerTeamNumber != goalMessage.TeamNumber;
            goalMessage.SubType = isOwnGoal ? ActionSubtype.OwnGoal : ActionSubtype.None;

            goalMessage.TeamNumber = scorerTeamNumber;
            goalMessage.PlayerId = scorerPlayerId;

            shotMessage.TeamNumber = scorerTeamNumber;
            shotMessage.PlayerId = scorerPlayerId;
            shotMessage.Success = true;

            goalMessage.Area = GetActionArea(goalMessage.TeamNumber, goalMessage.Period, goalMessage.PeriodType, pitchLocation);
            shotMessage.Area = GetActionArea(shotMessage.TeamNumber, shotMessage.Period, shotMessage.PeriodType, pitchLocation);

            // The net section goes on both the goal and the shot. The shot is discarded for own
            // goals.
            if (goalNetSection != null)
            {
                goalMessage.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(goalNetSection.Value));
                shotMessage.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(goalNetSection.Value));
            }

            if (scoringBodyPart != null)
            {
                goalMessage.AddOrChangeQualifierValue(ActionQualifierName.From, EventTranslator.Translate(scoringBodyPart.Value));
            }

            if (assistedByTeamId == null || assistedByPlayerId == null)
            {
                goalMessage.AddQualifier(ActionQualifierName.NoAssist);
            }

            // For a normal goal, the shot takes the requested position and the goal is inserted
            // right after the shot's key, so the shot always precedes the goal.
            if (!isOwnGoal)
            {
                var mappingKey = DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId);
                LogInsertedMessage(shotMessage, insertTimeUtc, mappingKey, position.GameActionId, position.Order);
                LogInsertedMessage(goalMessage, insertTimeUtc, new DomainToDwhMappingKey(goalDomainId), mappingKey, RelativeOrder.After);
            }
            else
            {
                // An own goal takes the requested position itself, and no shot is logged.
                LogInsertedMessage(goalMessage, insertTimeUtc, new DomainToDwhMappingKey(goalDomainId), position.GameActionId, position.Order);
            }

            if (assistedByTeamId != null && assistedByPlayerId != null)
            {
                var firstAssistMessage = CreateAssist(assistedByTeamId, assistedByPlayerId, goalMessage);
                LogCreatedLinkedMessage(firstAssistMessage, DomainToDwhMappingKey.CreateGoalFirstAssistKey(goalDomainId), 1, true);
            }

            // The second assist does not require the first assist player, so a second assist can
            // be created on its own.
            if (assistedByTeamId != null && secondAssistPlayerId != null)
            {
                var secondAssistMessage = CreateAssist(assistedByTeamId, secondAssistPlayerId, goalMessage);
                LogCreatedLinkedMessage(secondAssistMessage, DomainToDwhMappingKey.CreateGoalSecondAssistKey(goalDomainId), 1, true);
            }

            HandleComment(description, insertTimeUtc, goalMessage, DomainToDwhMappingKey.CreateGoalCommentKey(goalDomainId));
        }

        /// <summary>
        /// Removes a goal and its whole family. The kick-off that references it is first unlinked
        /// rather than deleted, then the comment, assists, goal and shot are removed.
        /// </summary>
        internal void DeleteGoal(int domainId, DateTime deleteTimeUtc)
        {
            UpdateScore();
            RemoveKickOffFromScoring(new DomainToDwhMappingKey(domainId), deleteTimeUtc);

            // Dependent messages are deleted before the goal, and the shot comes last.
            LogDeletedAction(DomainToDwhMappingKey.CreateGoalCommentKey(domainId), deleteTimeUtc);
            LogDeletedAction(DomainToDwhMappingKey.CreateGoalSecondAssistKey(domainId), deleteTimeUtc);
            LogDeletedAction(DomainToDwhMappingKey.CreateGoalFirstAssistKey(domainId), deleteTimeUtc);
            LogDeletedAction(new DomainToDwhMappingKey(domainId), deleteTimeUtc);
            LogDeletedAction(DomainToDwhMappingKey.CreateShotResultingGoalKey(domainId), deleteTimeUtc);
        }

        /// <summary>
        /// Logs a kick-off linked to the scoring action's message. A Penalty scoring action is
        /// looked up under its penalty-goal key, as resolved in GetScoringActionMessageId.
        /// </summary>
        internal void AddKickOffAfterScoring(int kickOffDomainId, int scoringDomainId, TeamId teamId, DateTime eventTimeUtc, GameTime gameTime)
        {
            ActionMessage message = CreateKickOffAfterScoringMessage(GetScoringActionMessageId(scoringDomainId), eventTimeUtc, gameTime, teamId);

            LogCreatedMessage(message, DomainToDwhMappingKey.CreateKickOffAfterGoalKey(kickOffDomainId));
        }

        /// <summary>
        /// Expects a kick-off to exist already under the kick-off-after-goal key, since the fetched
        /// message is used without a null check. The parent link is resolved again, so the kick-off
        /// can be moved to a different scoring action.
        /// </summary>
        internal void EditKickOffAfterScoring(int kickOffDomainId, int scoringDomainId, TeamId teamId, TimeSpan phaseTime, DateTime editTimeUtc)
        {
            ActionMessage message = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateKickOffAfterGoalKey(kickOffDomainId));

            message.TeamNumber = EventTranslator.Translate(teamId);
            message.Clock = phaseTime.ToDwhGameTime();
            message.ParentMessageId = GetScoringActionMessageId(scoringDomainId);
            LogEditedMessage(message, editTimeUtc);
        }

        internal void InsertKickOffAfterScoring(int kickOffDomainId, int scoringDomainId, TeamId teamId, GameTime gameTime, DateTime insertTimeUtc, GameActionRelativePosition position)
        {
            ActionMessage message = CreateKickOffAfterScoringMessage(GetScoringActionMessageId(scoringDomainId), insertTimeUtc, gameTime, teamId);
            LogInsertedMessage(message, insertTimeUtc, DomainToDwhMappingKey.CreateKickOffAfterGoalKey(kickOffDomainId), position.GameActionId, position.Order);
        }

        /// <summary>
        /// Finds the kick-off whose parent is the scoring action's message and sets its parent to
        /// 0, the same value GetScoringActionMessageId returns for "no scoring action".
        /// </summary>
        internal void RemoveKickOffFromScoring(DomainToDwhMappingKey scoringMappingKey, DateTime editTimeUtc)
        {
            var kickOffMessage = _gameActionMessages.GetLinkedMessageByParentActionId(scoringMappingKey, ActionType.KickOff);
            if (kickOffMessage == null)
            {
                return;
            }

            kickOffMessage.ParentMessageId = 0;
            LogEditedMessage(kickOffMessage, editTimeUtc);
        }

        /// <summary>
        /// All kick-offs after scoring get ActionSubtype.None and a fixed location of (50, 50),
        /// whatever location the event has.
        /// </summary>
        private static ActionMessage CreateKickOffAfterScoringMessage(int scoringMessageId, DateTime eventTimeUtc, GameTime gameTime, TeamId kickOffTeamId)
        {
            var message = Extensions.CreateMessage(ActionType.KickOff, ActionSubtype.None, gameTime, eventTimeUtc, kickOffTeamId);
            message.SetPitchLocation(new Location(50, 50));
            message.ParentMessageId = scoringMessageId;
            return message;
        }

        /// <summary>
        /// Maps a scoring action's domain id to the Id of its logged message, returning 0 for a
        /// null id. The key type depends on the action the aggregator returns for this fixture.
        /// </summary>
        private int GetScoringActionMessageId(int? scoringDomainId)
        {
            if (scoringDomainId is null)
            {
                return 0;
            }

            var scoringAction = _actionLogAggregator.GetAction(FixtureId, scoringDomainId.Value);

            // Penalties are stored under a separate penalty-goal key. A plain key for a Penalty
            // would miss its message.
            var scoringMappingKey = scoringAction is Penalty
                ? DomainToDwhMappingKey.CreatePenaltyGoalKey(scoringDomainId.Value)
                : new DomainToDwhMappingKey(scoringDomainId.Value);
            var scoringMessageId = GetActionMessage(scoringMappingKey).Id;
            return scoringMessageId;
        }

        /// <summary>
        /// Logs an awarded free kick under the conceded-or-awarded key for the domain action. That
        /// key is where AssignFreeKickLocation later finds it.
        /// </summary>
        internal void AddFreeKick(int domainActionId, GameTime gameTime, DateTime actualTime, TeamId awardedToTeamId)
        {
            // Called before the free kick is created, passing the event's game time and actual
            // time.
            ResumeInterruptedGame(gameTime.Time, actualTime);

            var kickOffMessage = Extensions.CreateMessage(ActionType.FreeKick, ActionSubtype.Awarded, gameTime, actualTime, awardedToTeamId);

            LogCreatedMessage(kickOffMessage, DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId));
        }

        /// <summary>
        /// Fills in the location of a free kick logged earlier by AddFreeKick. The message must
        /// already exist, since it is used without a null check.
        /// </summary>
        internal void AssignFreeKickLocation(int domainActionId, DateTime eventTime, Location location)
        {
            var message = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId));

            message.SetPitchLocation(location);
            // Uses the GetActionArea overload without period arguments, unlike the goal paths. The
            // change is logged as an update, the form HandleShotResultingGoal uses for system
            // edits.
            message.Area = GetActionArea(message.TeamNumber, location);
            LogUpdatedMessage(message, eventTime);
        }
    }
}
