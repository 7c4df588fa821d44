/*
 * Turns free-kick and penalty changes from the domain into data-warehouse action messages. These
 * messages are stored in _gameActionMessages and looked up through DomainToDwhMappingKey values
 * built from the domain action id. A free kick can have three linked messages: the awarded free
 * kick, a reason message (foul, offside, handball) that is its parent, and a foul-won message
 * whose parent is the reason message. A penalty has an awarded message, an optional foul parent, a
 * taken message and a goal message. Each method looks up what exists and then creates, edits or
 * deletes messages, reporting every change through the Log* helpers.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.LocalStorage;
using QuadeTra.LiveStats.Utils;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {

        /// <summary>
        /// Brings the reason message in line with a new reason. A null reason removes the reason
        /// message and the foul-won message and unlinks the awarded message. A value with no stored
        /// message creates one. Otherwise the stored message is retyped. A null reason with no
        /// stored message does nothing.
        /// </summary>
        internal void AssignFreeKickReason(int domainActionId, DateTime eventTime, FreeKickReason? reason)
        {
            var reasonMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateFreeKickReasonKey(domainActionId));

            if (!reason.HasValue)
            {
                if (reasonMessage != null)
                {
                    // ParentMessageId 0 detaches the conceded/awarded message from the reason
                    // message that is being deleted, and that update is logged before both
                    // deletions.
                    var conceded = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId));
                    conceded.ParentMessageId = 0;

                    LogUpdatedMessage(conceded, eventTime);
                    DeleteFoulWon(domainActionId, eventTime);
                    LogDeletedMessage(reasonMessage, eventTime);
                }

                return;
            }

            if (reasonMessage == null)
            {
                CreateFreeKickReasonMessage(domainActionId, eventTime, reason.Value, false);
            }
            else
            {
                // HandleFoulWonMessage also creates no foul-won message for Offside or Handball,
                // so switching to either reason removes any foul-won message that already exists.
                if (reason is FreeKickReason.Offside or FreeKickReason.Handball)
                {
                    DeleteFoulWon(domainActionId, eventTime);
                }

                // Only the type and subtype change; the team, player and clock of the reason
                // message stay as they were.
                reasonMessage.CopyMessageTypeAndSubType(EventTranslator.Translate(reason.Value));

                LogUpdatedMessage(reasonMessage, eventTime);
            }
        }

        /// <summary>
        /// A null player removes the foul-won message. Otherwise a foul-won message is created
        /// under the reason message, or the player is replaced on the existing one. The reason
        /// message must already exist when a player is given.
        /// </summary>
        internal void AssignFreeKickSufferedPlayer(int domainActionId, DateTime eventTime, int? playerId)
        {
            var freeKickReasonMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateFreeKickReasonKey(domainActionId));

            if (playerId == null)
            {
                DeleteFoulWon(domainActionId, eventTime);
            }
            else
            {
                ActionMessage foulWon = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateFoulAndFoulWonKey(domainActionId));

                if (foulWon == null)
                {
                    // The team is the opponent of the reason message's team.
                    // CreateFreeKickReasonMessage gives the reason message the opponent of the
                    // awarded team, so this flips back. Example: awarded to home gives a reason
                    // message for away and a foul-won message for home. The clock is copied from
                    // the reason message.
                    var message = CreateFoulWon(freeKickReasonMessage.Id, EventTranslator.Translate(freeKickReasonMessage.TeamNumber).Opponent(), freeKickReasonMessage.GetGameTime(), eventTime, playerId);

                    LogCreatedLinkedMessage(message, DomainToDwhMappingKey.CreateFoulAndFoulWonKey(domainActionId), 1, false);
                }
                else
                {
                    foulWon.PlayerId = playerId;

                    LogUpdatedMessage(foulWon, eventTime);
                }
            }
        }

        /// <summary>
        /// The committing player is stored on the reason message itself, so that message must
        /// already exist.
        /// </summary>
        internal void AssignFreeKickCommittedPlayer(int domainActionId, DateTime eventTime, int? playerId)
        {
            var freeKickReasonMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateFreeKickReasonKey(domainActionId));
            freeKickReasonMessage.PlayerId = playerId;

            LogUpdatedMessage(freeKickReasonMessage, eventTime);
        }

        /// <summary>
        /// Builds a reason message from the stored conceded/awarded message, taking its clock and
        /// the opposing team, and logs it as a parent placed before that message. The awarded
        /// message's ParentMessageId is set from reasonMessage.Id only after the log call has run.
        /// </summary>
        private void CreateFreeKickReasonMessage(int freeKickDomainId, DateTime eventTime, FreeKickReason reason, bool isInserted)
        {
            var concededOrAwardedActionKey = DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(freeKickDomainId);
            var reasonMappingKey = DomainToDwhMappingKey.CreateFreeKickReasonKey(freeKickDomainId);

            // The null-forgiving operator assumes the awarded message was logged earlier; a reason
            // cannot exist without it.
            var concededOrAwaredByMessage = _gameActionMessages.GetByDomainId(concededOrAwardedActionKey)!;
            var teamId = EventTranslator.Translate(concededOrAwaredByMessage.TeamNumber).Opponent();

            // The reason picks the message type and subtype, for example an offside reason gives a
            // message typed by its own translation rather than a plain foul.
            var messageInfo = EventTranslator.Translate(reason);

            var reasonMessage = Extensions.CreateMessage(messageInfo.ActionType, messageInfo.ActionSubType, concededOrAwaredByMessage.GetGameTime(), eventTime, teamId);

            LogCreatedParentBeforeChildMessage(reasonMessage, reasonMappingKey, concededOrAwardedActionKey, isInserted, 2);

            concededOrAwaredByMessage.ParentMessageId = reasonMessage.Id;

            LogUpdatedMessage(concededOrAwaredByMessage, eventTime);
        }

        /// <summary>
        /// Builds the foul-won message but does not log it; callers choose how to log it.
        /// ParentMessageId points at the foul/reason message so the two stay linked.
        /// </summary>
        private ActionMessage CreateFoulWon(int foulActionNumber, TeamId teamId, GameTime gameTime, DateTime eventTime, int? playerId)
        {
            var actionMessage = Extensions.CreateMessage(ActionType.FoulWon, ActionSubtype.None, gameTime, eventTime, teamId);
            actionMessage.PlayerId = playerId;
            actionMessage.ParentMessageId = foulActionNumber;

            return actionMessage;
        }

        /// <summary>
        /// Maps the free-kick id to its foul-won key and hands off to the overload.
        /// </summary>
        private void DeleteFoulWon(int freeKickDomainId, DateTime eventTime)
        {
            var foulWonMappingKey = DomainToDwhMappingKey.CreateFoulAndFoulWonKey(freeKickDomainId);

            DeleteFoulWon(foulWonMappingKey, eventTime);
        }

        /// <summary>
        /// When no foul-won message is stored this does nothing, so callers can call it whatever
        /// state the free kick is in.
        /// </summary>
        private void DeleteFoulWon(DomainToDwhMappingKey freeMappingKey, DateTime eventTime)
        {
            var existingFoulWon = _gameActionMessages.GetByDomainId(freeMappingKey);

            if (existingFoulWon != null)
            {
                LogDeletedMessage(existingFoulWon, eventTime);
            }
        }

        /// <summary>
        /// Rewrites an existing free kick in place. A reason message and a foul-won message are
        /// kept only when the free kick was not caused by another action and a reason is given.
        /// Otherwise both are deleted if present and the awarded message is unlinked. The taken
        /// message is edited last.
        /// </summary>
        internal void EditFreeKick(
            int domainActionId, DateTime editTimeUtc, TimeSpan freeKickAwardedPhaseTime,
            TeamId freeKickAwardedTeam, Location pitchLocation,
            int? sufferedPlayerId, int? committedPlayerId, FreeKickReason? freeKickReason,
            TimeSpan takenPhaseTime, Location takenLocation, int? causedByActionId
        )
        {
            var freeKickReasonMappingKey = DomainToDwhMappingKey.CreateFreeKickReasonKey(domainActionId);
            var foulWonMappingKey = DomainToDwhMappingKey.CreateFoulAndFoulWonKey(domainActionId);

            var awardedFreeKickMessageKey = DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId);

            var awardedFreeKickMessage = _gameActionMessages.GetByDomainId(awardedFreeKickMessageKey);
            // Period and period type come from the stored awarded message, so an edit only moves
            // the clock within the same phase.
            var awardedFreeKickGameTime = new GameTime(new Phase(awardedFreeKickMessage.Period, awardedFreeKickMessage.PeriodType), freeKickAwardedPhaseTime);

            if (causedByActionId == null && freeKickReason != null)
            {
                // A reason message added during an edit is inserted before the free kick's own
                // action. An existing one goes through the edit callback.
                var foulMessage = HandleFoulOrOffsideMessage(
                    domainActionId, editTimeUtc, awardedFreeKickGameTime, freeKickAwardedTeam,
                    committedPlayerId, freeKickReason!.Value,
                    message => LogInsertedMessage(message, editTimeUtc, freeKickReasonMappingKey, domainActionId, RelativeOrder.Before),
                    message => LogEditedMessage(message, editTimeUtc)
                );

                // The reason message's Id becomes the parent of the foul-won message. This is why
                // the reason message is handled first.
                HandleFoulWonMessage(
                    domainActionId, editTimeUtc, awardedFreeKickGameTime,
                    freeKickAwardedTeam, sufferedPlayerId, freeKickReason.Value, foulMessage.Id
                );

                awardedFreeKickMessage.ParentMessageId = foulMessage.Id;
            }
            else
            {
                LogDeletedMessageIfExists(freeKickReasonMappingKey, editTimeUtc);
                LogDeletedMessageIfExists(foulWonMappingKey, editTimeUtc);

                awardedFreeKickMessage.ParentMessageId = 0;
            }

            // The team is set before Area is computed, because GetActionArea reads TeamNumber
            // together with the period.
            awardedFreeKickMessage.TeamNumber = EventTranslator.Translate(freeKickAwardedTeam);

            awardedFreeKickMessage.SetPitchLocation(pitchLocation);
            awardedFreeKickMessage.Clock = freeKickAwardedPhaseTime.ToDwhGameTime();
            awardedFreeKickMessage.Area = GetActionArea(awardedFreeKickMessage.TeamNumber, awardedFreeKickMessage.Period, awardedFreeKickMessage.PeriodType, pitchLocation);

            LogEditedMessage(awardedFreeKickMessage, editTimeUtc);

            // The taken message receives the awarded message after the awarded message has been
            // logged, so it sees the final team, clock and location.
            LogTakenEditMessage(domainActionId, freeKickAwardedTeam, takenPhaseTime, takenLocation, editTimeUtc, awardedFreeKickMessage);
        }

        /// <summary>
        /// Inserts a free kick at a position relative to another game action. With a reason, the
        /// reason message takes the requested position, and the awarded message is logged as a
        /// linked message after it. Without one, the awarded message itself is inserted at that
        /// position.
        /// </summary>
        internal void InsertFreeKick(
            int domainActionId, DateTime insertTimeUtc, GameTime gameTime,
            TeamId awardedToTeamId, Location pitchLocation,
            int? sufferedPlayerId, int? committedPlayerId, FreeKickReason? freeKickReason,
            TimeSpan takenPhaseTime, Location takenLocation, GameActionRelativePosition position, int? causedByActionId
        )
        {
            var freeKickReasonMappingKey = DomainToDwhMappingKey.CreateFreeKickReasonKey(domainActionId);
            var freeKickMappingKey = DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainActionId);

            var awardedFreeKickMessage = Extensions.CreateMessage(ActionType.FreeKick, ActionSubtype.Awarded, gameTime, insertTimeUtc, awardedToTeamId);
            awardedFreeKickMessage.SetPitchLocation(pitchLocation);
            // Area depends on the team, period and location already set on the new message.
            awardedFreeKickMessage.Area = GetActionArea(awardedFreeKickMessage.TeamNumber, awardedFreeKickMessage.Period, awardedFreeKickMessage.PeriodType, pitchLocation);

            if (causedByActionId == null && freeKickReason != null)
            {
                // No edit callback is given because the insert path expects no reason message for
                // this id yet. The edit branch of HandleFoulOrOffsideMessage would call the
                // callback with the null-forgiving operator.
                var foulMessage = HandleFoulOrOffsideMessage(
                    domainActionId, insertTimeUtc, gameTime,
                    awardedToTeamId, committedPlayerId, freeKickReason!.Value,
                    message => LogInsertedMessage(message, insertTimeUtc, freeKickReasonMappingKey, position.GameActionId, position.Order),
                    null
                );

                HandleFoulWonMessage(domainActionId, insertTimeUtc, gameTime, awardedToTeamId, sufferedPlayerId, freeKickReason.Value, foulMessage.Id);

                // The parent link is set before logging, so the linked message is recorded already
                // attached to the reason message.
                awardedFreeKickMessage.ParentMessageId = foulMessage.Id;
                LogCreatedLinkedMessage(awardedFreeKickMessage, freeKickMappingKey, 2, true);
            }
            else
            {
                LogInsertedMessage(awardedFreeKickMessage, insertTimeUtc, freeKickMappingKey, position.GameActionId, position.Order);
            }

            LogTakenEditMessage(domainActionId, awardedToTeamId, takenPhaseTime, takenLocation, insertTimeUtc, awardedFreeKickMessage);
        }

        /// <summary>
        /// Creates or updates the reason message for the team that conceded, which is the opponent
        /// of the awarded team. The initial Foul/None type is immediately overwritten by the
        /// reason's translation, so offside and handball get their own types. The new message goes
        /// through the insert callback and an existing one through the edit callback. The message
        /// is returned so callers can use its Id.
        /// </summary>
        private ActionMessage HandleFoulOrOffsideMessage(
            int domainFreeKickId, DateTime utcTime, GameTime gameTime, TeamId awardedToTeamId, int? committedPlayerId, FreeKickReason freeKickReason,
            Action<ActionMessage> insert, Action<ActionMessage>? edit
        )
        {
            var mappingKey = DomainToDwhMappingKey.CreateFreeKickReasonKey(domainFreeKickId);

            var foulMessage = _gameActionMessages.GetByDomainId(mappingKey);

            if (foulMessage == null)
            {
                foulMessage = Extensions.CreateMessage(ActionType.Foul, ActionSubtype.None, gameTime, utcTime, awardedToTeamId.Opponent());
                foulMessage.CopyMessageTypeAndSubType(EventTranslator.Translate(freeKickReason));
                foulMessage.PlayerId = committedPlayerId;

                insert(foulMessage);
            }
            else
            {
                // For an existing message, the team, type, player and clock are all rewritten, so
                // an edit that changes the awarded team also moves the offence to the other side.
                foulMessage.TeamNumber = EventTranslator.Translate(awardedToTeamId.Opponent());
                foulMessage.CopyMessageTypeAndSubType(EventTranslator.Translate(freeKickReason));
                foulMessage.PlayerId = committedPlayerId;
                foulMessage.Clock = gameTime.Time;

                edit!(foulMessage);
            }

            return foulMessage;
        }

        /// <summary>
        /// Decides the foul-won message from three inputs. No stored message, a reason other than
        /// offside/handball, and a suffered player: create it. A stored message and
        /// offside/handball: delete it. A stored message otherwise: update it, even with a null
        /// player. In any other case nothing happens. Example: Handball with no stored message does
        /// nothing.
        /// </summary>
        private void HandleFoulWonMessage(
            int domainFreeKickId, DateTime utcTime, GameTime gameTime, TeamId awardedToTeamId, int? sufferedPlayerId,
            FreeKickReason freeKickReason, int foulActionNumber
        )
        {
            var mappingKey = DomainToDwhMappingKey.CreateFoulAndFoulWonKey(domainFreeKickId);
            var existingFoulWon = _gameActionMessages.GetByDomainId(mappingKey);
            var createFoulWon = freeKickReason != FreeKickReason.Offside && freeKickReason != FreeKickReason.Handball;

            if (existingFoulWon == null && createFoulWon && sufferedPlayerId != null)
            {
                var message = CreateFoulWon(foulActionNumber, awardedToTeamId, gameTime, utcTime, sufferedPlayerId);

                LogCreatedLinkedMessage(message, DomainToDwhMappingKey.CreateFoulAndFoulWonKey(domainFreeKickId), 1, true);
            }
            else if (existingFoulWon != null && !createFoulWon)
            {
                LogDeletedMessage(existingFoulWon, utcTime);
            }
            else if (existingFoulWon != null)
            {
                // The team is the awarded team itself, not its opponent, because the foul was won
                // by the side that got the free kick.
                existingFoulWon.PlayerId = sufferedPlayerId;
                existingFoulWon.TeamNumber = EventTranslator.Translate(awardedToTeamId);
                existingFoulWon.Clock = gameTime.Time;

                LogEditedMessage(existingFoulWon, utcTime);
            }
        }

        /// <summary>
        /// Removes the taken message, then the awarded message, then the reason message, each by
        /// its mapping key.
        /// </summary>
        internal void DeleteFreeKick(int domainId, DateTime deletedTimeUtc)
        {
            DeleteTakenMessage(domainId, deletedTimeUtc);
            LogDeletedAction(DomainToDwhMappingKey.CreateConcededOrAwardedActionKey(domainId), deletedTimeUtc);
            LogDeletedAction(DomainToDwhMappingKey.CreateFreeKickReasonKey(domainId), deletedTimeUtc);
        }

        /// <summary>
        /// Resumes the interrupted game at the penalty's clock before recording the penalty.
        /// AddPenaltyFromAction records the same message without resuming. The area is fixed to
        /// Offensive.
        /// </summary>
        internal void AddPenalty(int domainPenaltyId, GameTime gameTime, DateTime actualTime, TeamId awardedToTeamId)
        {
            ResumeInterruptedGame(gameTime.Time, actualTime);

            var actionMessage = Extensions.CreateMessage(ActionType.PenaltyKick, ActionSubtype.Awarded, gameTime, actualTime, awardedToTeamId);

            SetDefaultPossibleFlag(actionMessage);
            actionMessage.Area = ActionArea.Offensive;

            LogCreatedMessage(actionMessage, DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));
        }

        /// <summary>
        /// Same message as AddPenalty, but leaves the game's interrupted state unchanged.
        /// </summary>
        internal void AddPenaltyFromAction(int domainPenaltyId, GameTime gameTime, DateTime actualTime, TeamId awardedToTeamId)
        {
            var actionMessage = Extensions.CreateMessage(ActionType.PenaltyKick, ActionSubtype.Awarded, gameTime, actualTime, awardedToTeamId);

            SetDefaultPossibleFlag(actionMessage);
            actionMessage.Area = ActionArea.Offensive;

            LogCreatedMessage(actionMessage, DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));
        }


        /// <summary>
        /// A reason with no foul message creates a foul message as parent before the penalty and
        /// links it. A reason with an existing foul message only replaces its subtype. A null
        /// reason deletes the foul message and unlinks the penalty. A null reason with no foul
        /// message does nothing. The penalty must already exist.
        /// </summary>
        internal void AssignPenaltyReason(int domainPenaltyId, DateTime updatedTime, PenaltyReason? penaltyReason)
        {
            var domainMappingKey = DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId);
            var penaltyMappingKey = DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId);

            var penaltyMessage = _gameActionMessages.GetByDomainId(penaltyMappingKey);

            var foulMessage = _gameActionMessages.GetByDomainId(domainMappingKey);

            if (penaltyReason != null && foulMessage == null)
            {
                // The foul belongs to the team the penalty was awarded against, and it takes the
                // penalty's clock.
                var committedTeamId = EventTranslator.Translate(penaltyMessage.TeamNumber).Opponent();
                var gameTime = penaltyMessage.GetGameTime();
                foulMessage = Extensions.CreateMessage(ActionType.Foul, EventTranslator.Translate(penaltyReason), gameTime, updatedTime, committedTeamId);


                LogCreatedParentBeforeChildMessage(foulMessage, domainMappingKey, penaltyMappingKey, false, 2);

                penaltyMessage.ParentMessageId = foulMessage.Id;

                LogUpdatedMessage(penaltyMessage, updatedTime);
            }
            else if (penaltyReason != null)
            {
                // Only the subtype follows the reason here; the team, player and location set
                // earlier on the foul message stay.
                foulMessage.SubType = EventTranslator.Translate(penaltyReason);

                LogUpdatedMessage(foulMessage, updatedTime);
            }
            else if (foulMessage != null)
            {
                LogDeletedMessage(foulMessage, updatedTime);

                penaltyMessage.ParentMessageId = 0;

                LogUpdatedMessage(penaltyMessage, updatedTime);
            }
        }

        /// <summary>
        /// Expects the foul message created by AssignPenaltyReason; the committer is stored on it,
        /// or cleared with null.
        /// </summary>
        internal void AssignPenaltyFoulCommitter(int domainPenaltyId, DateTime updatedTime, int? foulCommitterId)
        {
            var foulMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId));

            foulMessage.PlayerId = foulCommitterId;

            LogUpdatedMessage(foulMessage, updatedTime);
        }

        /// <summary>
        /// The location is stored on the foul message, not on the awarded penalty message.
        /// </summary>
        internal void AssignPenaltyFoulLocation(int domainPenaltyId, DateTime updatedTime, Location location)
        {
            var foulMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId));

            foulMessage.SetPitchLocation(location);

            LogUpdatedMessage(foulMessage, updatedTime);
        }

        /// <summary>
        /// The taker is stored on the awarded message. The taken and goal messages copy the team
        /// and player from it through CopyTeamAndPlayer when the outcome is handled.
        /// </summary>
        internal void AssignPenaltyTaker(int domainPenaltyId, DateTime updatedTime, int penaltyTakerId)
        {
            var penalty = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));

            penalty.PlayerId = penaltyTakerId;

            LogUpdatedMessage(penalty, updatedTime);
        }

        /// <summary>
        /// Both messages are looked up here, and the foul-won handling is passed LogUpdatedMessage
        /// as its logging callback.
        /// </summary>
        internal void AssignPenaltyFoulAgainstPlayer(int domainPenaltyId, DateTime updatedTime, int? foulAgainstPlayerId)
        {
            var penaltyMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));
            var foulMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId));

            HandlePenaltyFoulWon(domainPenaltyId, penaltyMessage, foulMessage, updatedTime, foulAgainstPlayerId, LogUpdatedMessage);
        }

        /// <summary>
        /// Entry point for outcomes that do not come from a user edit: editedByUser is false and no
        /// outcome zone is given, so changes are logged as updates.
        /// </summary>
        internal void AssignPenaltyOutcome(
            int domainPenaltyId, GameTime gameTime, DateTime actualTime, PenaltyOutcome outcome)
        {
            var penaltyMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));
            AssignPenaltyOutcome(domainPenaltyId, gameTime, actualTime, outcome, penaltyMessage, editedByUser: false);
        }

        /// <summary>
        /// With no taken message, or one marked Retaken, a new outcome is created. Otherwise the
        /// stored taken message and any goal message are brought in line with the new outcome, and
        /// the score is recalculated when a goal appears, disappears or changes team. The inverse
        /// of editedByUser is passed to the creation helpers.
        /// </summary>
        private void AssignPenaltyOutcome(
            int domainPenaltyId, GameTime gameTime, DateTime actualTime, PenaltyOutcome? outcome, ActionMessage penaltyAwardedMessage,
            bool editedByUser, ShotOutcomeZone? outcomeZone = null)
        {
            // User edits are logged as edits; other changes are logged as updates.
            void LogEditedAction(ActionMessage action)
            {
                if (editedByUser)
                {
                    LogEditedMessage(action, actualTime);
                }
                else
                {
                    LogUpdatedMessage(action, actualTime);
                }
            }

            var penaltyTakenMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyTakenKey(domainPenaltyId));

            bool GoalNow() => outcome == PenaltyOutcome.Goal;

            // A stored taken message with Success true counts as a goal that was already recorded.
            bool GoalBefore() => penaltyTakenMessage != null && penaltyTakenMessage.Success == true;

            // A Retaken subtype marks the stored message as an earlier attempt, so a fresh outcome
            // is created instead of overwriting that attempt.
            if (penaltyTakenMessage == null || penaltyTakenMessage.SubType == ActionSubtype.Retaken)
            {
                CreatePenaltyOutcome(
                    domainPenaltyId,
                    gameTime,
                    actualTime,
                    outcome,
                    penaltyAwardedMessage,
                    penaltyTakenMessage,
                    !editedByUser,
                    outcomeZone,
                    false
                );
            }
            else
            {
                var goalBefore = GoalBefore();
                var goalNow = GoalNow();
                var outcomeChanged = goalBefore != goalNow;
                // Only team numbers are compared here, so a different taker from the same team
                // leaves this flag false.
                var teamOrPlayerChanged = penaltyAwardedMessage.TeamNumber != penaltyTakenMessage.TeamNumber;

                // The score is recalculated only when a goal is involved on either side and
                // something changed. Example: goal before and saved now gives outcomeChanged true
                // and goalBefore true, so the score is updated. Missed before and missed now with
                // a team change updates nothing.
                if ((teamOrPlayerChanged || outcomeChanged) && (goalBefore || goalNow))
                {
                    UpdateScore();
                }

                EditPenaltyTakeOrRetake(penaltyTakenMessage, gameTime, penaltyAwardedMessage, outcomeChanged, goalNow, actualTime, editedByUser,
                    outcome, outcomeZone);

                // When a goal turns into a non-goal, the goal message is removed, and for ShotOn a
                // save is recorded as well.
                if (goalNow == false)
                {
                    if (goalBefore == true)
                    {
                        DeletePenaltyGoal(domainPenaltyId, actualTime, false);

                        if (outcome == PenaltyOutcome.ShotOn)
                        {
                            HandlePenaltySave(domainPenaltyId, actualTime, true, !editedByUser);
                        }
                    }
                }
                else
                {
                    // Goal before and goal now: the existing goal message takes the new clock,
                    // team and player.
                    if (goalBefore == true)
                    {
                        var penaltyGoalMappingKey = DomainToDwhMappingKey.CreatePenaltyGoalKey(domainPenaltyId);
                        var penaltyGoal = _gameActionMessages.GetByDomainId(penaltyGoalMappingKey);

                        penaltyGoal.Clock = gameTime.Time;
                        penaltyGoal.CopyTeamAndPlayer(penaltyAwardedMessage);

                        LogEditedAction(penaltyGoal);
                    }
                    else
                    {
                        // A non-goal turned into a goal gets a new goal message built from the
                        // taken message.
                        CreatePenaltyGoal(domainPenaltyId, penaltyTakenMessage, outcomeZone, !editedByUser, false);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the taken message alone unless the player, clock, outcome, zone, success or area
        /// differs. Otherwise it rewrites all of them from the awarded message and the new outcome,
        /// then logs the change as an edit or an update. Example: same taker, same clock and
        /// outcome but Area not Offensive still triggers the rewrite.
        /// </summary>
        private void EditPenaltyTakeOrRetake(ActionMessage penaltyTakenMessage, GameTime gameTime, ActionMessage penaltyAwardedMessage, bool outcomeChanged,
            bool resultsInGoalNow, DateTime actualTime, bool editedByUser, PenaltyOutcome? outcome, ShotOutcomeZone? outcomeZone)
        {
            var penaltyTakenMessageToBeChanged = penaltyAwardedMessage.AreActionsPerformedByTheSamePlayer(penaltyTakenMessage) == false ||
                                                 penaltyTakenMessage.Clock != gameTime.Time ||
                                                 PenaltyOutcomeChanged(penaltyTakenMessage, outcome) ||
                                                 ShotOutcomeZoneChanged(penaltyTakenMessage, outcomeZone) ||
                                                 outcomeChanged ||
                                                 penaltyTakenMessage.Area != ActionArea.Offensive;

            if (!penaltyTakenMessageToBeChanged)
            {
                return;
            }

            penaltyTakenMessage.Clock = gameTime.Time;
            penaltyTakenMessage.CopyTeamAndPlayer(penaltyAwardedMessage);
            // Success follows the goal decision made by the caller, which GoalBefore reads on the
            // next outcome change.
            penaltyTakenMessage.Success = resultsInGoalNow;
            // The area is forced to Offensive to match the penalty awarded message.
            penaltyTakenMessage.Area = ActionArea.Offensive;

            SetPenaltyOutcome(penaltyTakenMessage, outcome);
            AssignPenaltyOutcomeGoalMouth(penaltyTakenMessage, outcomeZone);

            if (editedByUser)
            {
                LogEditedMessage(penaltyTakenMessage, actualTime);
            }
            else
            {
                LogUpdatedMessage(penaltyTakenMessage, actualTime);
            }
        }
    }
}
