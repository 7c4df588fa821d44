/*
 * Turns penalty and shootout events into action messages for the game and keeps the message store
 * `_gameActionMessages` consistent with them. A penalty insert builds a chain of messages: an
 * awarded message, which may sit under a foul parent; one retaken child per retake; a taken child;
 * and a goal child or a save, depending on the outcome. Each link is stored under its own key
 * derived from the domain penalty id, so delete can find and remove every message again. A
 * shootout kick is one message stored under the plain domain shootout id and updated in place.
 * After a retake it is replaced by a fresh message, and a save message for the opposing goalkeeper
 * is created or removed as outcomes change. Score is recalculated before shootout changes and
 * around penalty goals.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Utils;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Builds the full message chain for a penalty in one call, in the order awarded (with
        /// optional foul), retakes, taken, optional goal or save, then comment. Each later step
        /// links to the awarded message, so the awarded message must be logged first to have an Id.
        /// </summary>
        internal void InsertPenalty(int domainPenaltyId,
                                    DateTime insertTimeUtc,
                                    GameTime gameTime,
                                    TeamId awardedToTeamId,
                                    Location foulLocation,
                                    int? foulCommitterId,
                                    PenaltyReason? penaltyReason,
                                    int? penaltyFoulAgainstPlayerId,
                                    int? penaltyTakerId,
                                    TimeSpan penaltyTakenPhaseTime,
                                    PenaltyOutcome? outcome,
                                    bool wasSaved,
                                    ShotOutcomeZone? outcomeSection,
                                    int retakesCount,
                                    GameActionRelativePosition position,
                                    string description,
                                    int? causedByActionId)
        {
            // The taker is stored on the awarded message, and CreatePenaltyOutcome later copies
            // this team and player onto the taken message.
            var penaltyAwardedMessage = Extensions.CreateMessage(ActionType.PenaltyKick, ActionSubtype.Awarded, gameTime, insertTimeUtc, awardedToTeamId);
            penaltyAwardedMessage.PlayerId = penaltyTakerId;
            penaltyAwardedMessage.Area = ActionArea.Offensive;
            // Two keys come from the same domain penalty id, one for the awarded message and one
            // for the foul, so each can be looked up or deleted separately later.
            var penaltyDomainKey = DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId);
            var penaltyFoulDomainKey = DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId);

            // With no causing action, a foul message is created and the awarded message becomes
            // its linked child. Otherwise the awarded message is inserted on its own at the
            // position given by `position`.
            if (causedByActionId == null)
            {
                //68265 make penalty awarded a linked message
                var parentMessage = HandlePenaltyFoul(domainPenaltyId,
                                                      insertTimeUtc,
                                                      gameTime,
                                                      awardedToTeamId,
                                                      foulLocation,
                                                      foulCommitterId,
                                                      penaltyReason,
                                                      message => LogInsertedMessage(message, insertTimeUtc, penaltyFoulDomainKey, position.GameActionId, position.Order),
                                                      message => LogEditedMessage(message, insertTimeUtc));
                // The parent Id must be set before the awarded message is logged, because that
                // logging records the link.
                penaltyAwardedMessage.ParentMessageId = parentMessage.Id;
                LogCreatedLinkedMessage(penaltyAwardedMessage, penaltyDomainKey);
                // Runs after the awarded message is logged, so both the awarded message and its
                // foul parent exist when the player fouled is recorded.
                HandlePenaltyFoulWon(domainPenaltyId, penaltyAwardedMessage, parentMessage, insertTimeUtc, penaltyFoulAgainstPlayerId, LogEditedMessage);
            }
            else
            {
                // No foul or foul-won messages are created on this path, so DeletePenalty finds
                // nothing under those keys and skips them.
                LogInsertedMessage(penaltyAwardedMessage, insertTimeUtc, penaltyDomainKey, position.GameActionId, position.Order);
            }

            // One retaken child per retake, with indices 0 to retakesCount - 1. A count of 0 adds
            // none, and a negative count also adds none.
            for (var i = 0; i < retakesCount; i++)
            {
                InsertPenaltyRetake(domainPenaltyId, penaltyAwardedMessage, i);
            }

            // The taken kick keeps the phase of the award but uses its own phase time, so the
            // award time and the kick time can differ within a phase.
            var penaltyTakenGameTime = new GameTime(gameTime.Phase, penaltyTakenPhaseTime);
            // No retaken message is passed, so no retake remapping happens here. The message is
            // marked as not a system edit and as inserted, which gives a goal message an inserted
            // time.
            CreatePenaltyOutcome(domainPenaltyId,
                                 penaltyTakenGameTime,
                                 insertTimeUtc,
                                 outcome,
                                 penaltyAwardedMessage,
                                 null,
                                 false,
                                 outcomeSection,
                                 true);
            // The outcome ShotOff with a save is the off-target path; a ShotOn outcome already
            // recorded its save inside CreatePenaltyOutcome, so this branch only adds the save
            // that outcome cannot express.
            if (outcome == PenaltyOutcome.ShotOff && wasSaved)
            {
                HandlePenaltySave(domainPenaltyId, insertTimeUtc, true, true);
            }

            // The comment is stored under its own penalty comment key, which DeletePenalty uses to
            // remove it.
            HandleComment(description, insertTimeUtc, penaltyAwardedMessage, DomainToDwhMappingKey.CreatePenaltyCommentKey(domainPenaltyId));
        }

        /// <summary>
        /// The third argument is the loop index from InsertPenalty, so each retake gets a distinct
        /// key such as index 0 and 1 for two retakes.
        /// </summary>
        private void InsertPenaltyRetake(int domainPenaltyId, ActionMessage penaltyAwardedMessage, int retakesCount)
        {
            // A retaken kick is a child of the awarded message and is always marked unsuccessful.
            var penaltyRetaken = penaltyAwardedMessage.CreateChildAction(ActionType.PenaltyKick, ActionSubtype.Retaken);
            penaltyRetaken.Success = false;
            penaltyRetaken.IsSystemEdit = false;
            LogCreatedLinkedMessage(penaltyRetaken,
                                    DomainToDwhMappingKey.CreatePenaltyRetakeKey(domainPenaltyId, retakesCount));
        }

        /// <summary>
        /// Removes every message of one penalty, clearing the goal and scoring first and removing
        /// children before the awarded message. Steps keyed by IfExists tolerate parts that were
        /// never created, such as the foul on an insert that had a causing action.
        /// </summary>
        internal void DeletePenalty(int domainPenaltyId, DateTime deletedTime)
        {
            var penaltySaveKey = DomainToDwhMappingKey.CreatePenaltySaveKey(domainPenaltyId);
            var penaltyFoulKey = DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId);
            var penaltyFoulWonKey = DomainToDwhMappingKey.CreatePenaltyFoulWonKey(domainPenaltyId);
            var penaltyCommentKey = DomainToDwhMappingKey.CreatePenaltyCommentKey(domainPenaltyId);
            // The taken and retaken kicks are found through their parent Id. This lookup must
            // happen before the awarded message is deleted.
            var penaltyAwardedMessage = GetActionMessage(DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));
            var penaltyMessage = _gameActionMessages.Where(m => m.ParentMessageId == penaltyAwardedMessage.Id &&
                                                                m.ActionType == ActionType.PenaltyKick &&
                                                                m.SubType.In(ActionSubtype.Taken, ActionSubtype.Retaken)).ToArray();

            // The goal's effect on scoring and the goal message are removed before the kicks they
            // hang under.
            RemoveKickOffFromScoring(DomainToDwhMappingKey.CreatePenaltyGoalKey(domainPenaltyId), deletedTime);
            // Passing true recalculates the score when a goal message is found.
            DeletePenaltyGoal(domainPenaltyId, deletedTime, true);
            LogDeletedMessageIfExists(penaltySaveKey, deletedTime);
            LogDeletedMessages(deletedTime, penaltyMessage);
            LogDeletedMessages(deletedTime, penaltyAwardedMessage);
            LogDeletedMessageIfExists(penaltyFoulKey, deletedTime);
            LogDeletedMessageIfExists(penaltyFoulWonKey, deletedTime);
            LogDeletedMessageIfExists(penaltyCommentKey, deletedTime);
        }

        /// <summary>
        /// Returns early when no goal message is mapped for the penalty, so a missing goal neither
        /// changes the score nor logs a deletion.
        /// </summary>
        private void DeletePenaltyGoal(int domainPenaltyId, DateTime deletedTime, bool recalculateScore)
        {
            var penaltyGoalKey = DomainToDwhMappingKey.CreatePenaltyGoalKey(domainPenaltyId);
            var penaltyGoalMessage = _gameActionMessages.GetByDomainId(penaltyGoalKey);
            if (penaltyGoalMessage == null)
                return;

            if (recalculateScore)
                UpdateScore();

            LogDeletedMessage(penaltyGoalMessage, deletedTime);
        }

        /// <summary>
        /// Penalty taken message and optional goal message will be created.
        /// If penaltyRetakenMessage is not null, it will be
        /// mapped as a retaken penalty.
        /// </summary>
        private void CreatePenaltyOutcome(int domainPenaltyId,
                                          GameTime gameTime,
                                          DateTime actualTime,
                                          PenaltyOutcome? outcome,
                                          ActionMessage penaltyAwardedMessage,
                                          ActionMessage penaltyRetakenMessage,
                                          bool isSystemEdit,
                                          ShotOutcomeZone? outcomeZone,
                                          bool isInserted)
        {
            // The taken message has no team argument, because team and player come from the
            // awarded message on the next line.
            var penaltyTakenMessage = Extensions.CreateMessage(ActionType.PenaltyKick, ActionSubtype.Taken, gameTime, actualTime);
            penaltyTakenMessage.CopyTeamAndPlayer(penaltyAwardedMessage);
            penaltyTakenMessage.ParentMessageId = penaltyAwardedMessage.Id;
            // Success is true only for Goal. ShotOn, ShotOff and null all give false.
            penaltyTakenMessage.Success = outcome == PenaltyOutcome.Goal;
            penaltyTakenMessage.IsSystemEdit = isSystemEdit;
            penaltyTakenMessage.Area = ActionArea.Offensive;
            SetPenaltyOutcome(penaltyTakenMessage, outcome);
            AssignPenaltyOutcomeGoalMouth(penaltyTakenMessage, outcomeZone);

            // Counts retaken kicks already stored under the penalty id. This count both indexes
            // the key for a passed retaken message and offsets the value logged with the taken
            // message.
            var retakesCount = _gameActionMessages.GetAllByDomainId(domainPenaltyId).Count(m => m.ActionType == ActionType.PenaltyKick && m.SubType == ActionSubtype.Retaken);
            // When a retaken message is given, it is mapped or remapped to the retake key at the
            // current count.
            if (penaltyRetakenMessage != null)
                _gameActionMessages.AddOrUpdateActionMapping(penaltyRetakenMessage, DomainToDwhMappingKey.CreatePenaltyRetakeKey(domainPenaltyId, retakesCount));

            // The third argument is 2 plus the retake count, so with no retakes it is 2 and with
            // one retake it is 3.
            LogCreatedLinkedMessage(penaltyTakenMessage, DomainToDwhMappingKey.CreatePenaltyTakenKey(domainPenaltyId), 2 + retakesCount);
            // UpdateScore runs before the goal message is created. A ShotOn outcome records a
            // save, while ShotOff or null add neither a goal nor a save here.
            if (outcome == PenaltyOutcome.Goal)
            {
                UpdateScore();
                CreatePenaltyGoal(domainPenaltyId, penaltyTakenMessage, outcomeZone, isSystemEdit, isInserted);
            }
            else if (outcome == PenaltyOutcome.ShotOn)
            {
                // The save is marked as saved, and the last flag is the inverse of isSystemEdit,
                // so a system edit gives false and a user edit gives true.
                HandlePenaltySave(domainPenaltyId, actualTime, true, !isSystemEdit);
            }
        }

        private void CreatePenaltyGoal(int domainPenaltyId,
                                       ActionMessage penaltyTakenMessage,
                                       ShotOutcomeZone? outcomeZone,
                                       bool isSystemEdit,
                                       bool createAsInserted)
        {
            // The goal is a child of the taken message and carries the PenaltyKick qualifier,
            // which marks it as a penalty goal.
            var penaltyGoalMessage = penaltyTakenMessage.CreateChildAction(ActionType.Goal);
            penaltyGoalMessage.AddQualifier(ActionQualifierName.PenaltyKick);
            penaltyGoalMessage.IsSystemEdit = isSystemEdit;

            if (createAsInserted)
            {
                // The inserted time follows the taken message, using its edit time when present
                // and its actual time otherwise.
                penaltyGoalMessage.SetInsertedTime(penaltyTakenMessage.EditedUtc ?? penaltyTakenMessage.TimeActual);
            }

            // A null zone leaves the goal without goal-mouth data. The taken message still
            // received the zone earlier.
            if (outcomeZone != null)
                AssignPenaltyOutcomeGoalMouth(penaltyGoalMessage, outcomeZone.Value);

            if (isSystemEdit)
                SetDefaultPossibleFlag(penaltyGoalMessage);

            var penaltyGoalDomainKey = DomainToDwhMappingKey.CreatePenaltyGoalKey(domainPenaltyId);
            // The goal is stored under the penalty goal key that DeletePenalty and
            // DeletePenaltyGoal look up, with 3 as the third argument.
            LogCreatedLinkedMessage(penaltyGoalMessage, penaltyGoalDomainKey, 3);
        }

        /// <summary>
        /// Resumes any interrupted game at the kick's time before the kick is logged. The kick
        /// message is stored under the raw domain shootout id that every other shootout method
        /// passes to GetActionMessage.
        /// </summary>
        public void AddPenaltyShootout(int domainPenaltyShootoutId, GameTime gameTime, DateTime actualTime, TeamId teamId, int playerId)
        {
            ResumeInterruptedGame(gameTime.Time, actualTime);
            var penaltyShootoutMessage = Extensions.CreateMessage(ActionType.ShootoutKick, ActionSubtype.None, gameTime, actualTime, teamId);
            SetDefaultPossibleFlag(penaltyShootoutMessage);
            penaltyShootoutMessage.PlayerId = playerId;
            LogCreatedMessage(penaltyShootoutMessage, domainPenaltyShootoutId);
        }

        /// <summary>
        /// Only the player changes. Team, outcome and save are left as they are.
        /// </summary>
        public void AssignPenaltyShootoutTaker(int domainPenaltyShootoutId, DateTime updatedTime, int playerId)
        {
            var penaltyShootoutMessage = GetActionMessage(domainPenaltyShootoutId);
            penaltyShootoutMessage.PlayerId = playerId;
            LogUpdatedMessage(penaltyShootoutMessage, updatedTime);
        }

        /// <summary>
        /// The shootout score is recalculated before the kick changes, and afterwards the save is
        /// brought in line with the outcome.
        /// </summary>
        public void AssignPenaltyShootoutOutcome(int domainPenaltyShootoutId, DateTime updatedTime, PenaltyOutcome outcome)
        {
            UpdatePenaltyShootoutScore();

            var kickMessage = GetActionMessage(domainPenaltyShootoutId);
            // A kick marked Retaken is kept as history, and the new outcome goes on a fresh
            // message. Any other kick is updated in place.
            if (kickMessage.SubType == ActionSubtype.Retaken)
            {
                CreateShootoutKickMessageAfterRetake(domainPenaltyShootoutId, updatedTime, outcome, kickMessage);
            }
            else
            {
                kickMessage.Success = outcome == PenaltyOutcome.Goal;
                SetDefaultPossibleFlagForPenalty(kickMessage, outcome);
                SetPenaltyOutcome(kickMessage, outcome);
                LogUpdatedMessage(kickMessage, updatedTime);
            }

            // A goal removes any save, ShotOn makes sure a save exists, and ShotOff leaves an
            // existing save untouched. Both calls pass false for forceUpdate, so an existing save
            // is not refreshed.
            if (outcome == PenaltyOutcome.Goal)
            {
                HandlePenaltyShootoutSave(domainPenaltyShootoutId, updatedTime, false, false);
            }
            else if (outcome == PenaltyOutcome.ShotOn)
            {
                HandlePenaltyShootoutSave(domainPenaltyShootoutId, updatedTime, true, false);
            }
        }

        /// <summary>
        /// Null clears both target qualifiers. ShotOff means off target, Goal and ShotOn mean on
        /// target. Any other value throws.
        /// </summary>
        private void SetPenaltyOutcome(ActionMessage message, PenaltyOutcome? penaltyOutcome)
        {
            if(penaltyOutcome != null)
            {
                switch (penaltyOutcome.Value)
                {
                    case PenaltyOutcome.ShotOff:
                        // Removing the opposite qualifier before adding keeps exactly one target
                        // qualifier when an outcome flips, for example from ShotOn to ShotOff.
                        message.RemoveQualifier(ActionQualifierName.OnTarget);
                        message.AddQualifier(ActionQualifierName.OffTarget);
                        break;
                    case PenaltyOutcome.Goal:
                    case PenaltyOutcome.ShotOn:
                        message.RemoveQualifier(ActionQualifierName.OffTarget);
                        message.AddQualifier(ActionQualifierName.OnTarget);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(penaltyOutcome), penaltyOutcome, null);
                }
            }
            else
            {
                message.RemoveQualifier(ActionQualifierName.OffTarget);
                message.RemoveQualifier(ActionQualifierName.OnTarget);
            }
        }

        private void CreateShootoutKickMessageAfterRetake(int domainPenaltyShootoutId,
                                                                 DateTime updatedTime,
                                                                 PenaltyOutcome outcome,
                                                                 ActionMessage retakenKickMessage)
        {
            // The clone carries over team, player and the remaining data. Id and MessageId are
            // zeroed so the clone is logged as a new message, not an update of the retaken one.
            var penaltyShootoutMessage = retakenKickMessage.Clone();
            penaltyShootoutMessage.Id = 0;
            penaltyShootoutMessage.MessageId = 0;
            penaltyShootoutMessage.SubType = ActionSubtype.None;
            penaltyShootoutMessage.Success = outcome == PenaltyOutcome.Goal;
            SetDefaultPossibleFlagForPenalty(penaltyShootoutMessage, outcome);
            penaltyShootoutMessage.TimeActual = updatedTime;
            SetPenaltyOutcome(penaltyShootoutMessage, outcome);
            //created as a new action that should have default out of save time
            penaltyShootoutMessage.EditedUtc = null;
            // Deleted and inserted times are cleared as well, so none of the retaken message's
            // lifecycle state carries into the new action.
            penaltyShootoutMessage.DeletedUtc = null;
            penaltyShootoutMessage.InsertedUtc = null;
            // Counts shootout kicks under this id that are already marked Retaken. That count
            // indexes the retake key the old message moves to.
            var retakesCount = _gameActionMessages.GetAllByDomainId(domainPenaltyShootoutId).Count(m => m.ActionType == ActionType.ShootoutKick && m.SubType == ActionSubtype.Retaken);

            // The retaken message is moved to a retake key before the new kick is logged under the
            // plain domain id, so the two messages do not share that mapping.
            _gameActionMessages.AddOrUpdateActionMapping(retakenKickMessage, DomainToDwhMappingKey.CreatePenaltyShootoutKickRetakeKey(domainPenaltyShootoutId, retakesCount));
            LogCreatedMessage(penaltyShootoutMessage, domainPenaltyShootoutId);
        }

        public void ConfirmPenaltyShootoutGoal(int domainPenaltyShootoutId, DateTime updatedTime)
        {
            var penaltyShootoutMessage = GetActionMessage(domainPenaltyShootoutId);
            // Confirming is idempotent: an already confirmed kick logs no update.
            if (!penaltyShootoutMessage.IsConfirmed())
            {
                penaltyShootoutMessage.Confirm();
                LogUpdatedMessage(penaltyShootoutMessage, updatedTime);
            }
        }

        public void AssignPenaltyShootoutOutcomeLocation(int domainPenaltyShootoutId, DateTime updatedTime, ShotOutcomeZone section)
        {
            var penaltyShootoutMessage = GetActionMessage(domainPenaltyShootoutId);
            // Only goal-mouth data changes, and the outcome and save are left as they are.
            AssignPenaltyOutcomeGoalMouth(penaltyShootoutMessage, section);
            LogUpdatedMessage(penaltyShootoutMessage, updatedTime);
        }

        public void RetakePenaltyShootout(int domainPenaltyShootoutId, DateTime updatedTime)
        {
            // Recalculates the score and removes any save first, because a retaken kick counts for
            // nothing.
            UpdatePenaltyShootoutScore();
            HandlePenaltyShootoutSave(domainPenaltyShootoutId, updatedTime, false, false);

            var penaltyShootoutMessage = GetActionMessage(domainPenaltyShootoutId);
            // Marking the kick Retaken makes the next AssignPenaltyShootoutOutcome create a new
            // kick instead of overwriting this one.
            penaltyShootoutMessage.SubType = ActionSubtype.Retaken;
            penaltyShootoutMessage.Success = false;
            LogUpdatedMessage(penaltyShootoutMessage, updatedTime);
        }

        public void AssignPenaltyShootoutSave(int domainPenaltyShootoutId, DateTime updatedTime, bool wasSaved, bool forceUpdate)
        {
            HandlePenaltyShootoutSave(domainPenaltyShootoutId, updatedTime, wasSaved, forceUpdate);
        }

        /// <summary>
        /// Reconciles the save with wasSaved. A needed save is created, an unwanted one is deleted,
        /// and an existing one is refreshed only when forceUpdate is set. With wasSaved true and a
        /// save present but forceUpdate false, or with wasSaved false and no save, nothing happens.
        /// </summary>
        private void HandlePenaltyShootoutSave(int domainPenaltyShootoutId, DateTime updatedTime, bool wasSaved, bool forceUpdate = false)
        {
            var penaltyShootoutMessage = GetActionMessage(domainPenaltyShootoutId);
            // The save is found through its link to the kick's domain id, not through a key of its
            // own.
            var saveMessage = _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(domainPenaltyShootoutId),
                                                                                  ActionType.ShootoutSave);

            if (wasSaved && saveMessage == null)
            {
                // The save belongs to the team opposing the kicker, and its player is that team's
                // active goalkeeper as reported by the players-on-pitch calculator for this kick.
                var shootoutOpponentTeamId = EventTranslator.Translate(penaltyShootoutMessage.TeamNumber).Opponent(); ;
                saveMessage = penaltyShootoutMessage.CreateChildAction(ActionType.ShootoutSave, ActionSubtype.None);
                saveMessage.TeamNumber = EventTranslator.Translate(shootoutOpponentTeamId);
                saveMessage.PlayerId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, shootoutOpponentTeamId, domainPenaltyShootoutId);
                saveMessage.Success = true;

                LogCreatedLinkedMessage(saveMessage);
            }
            else if (!wasSaved && saveMessage != null)
            {
                LogDeletedMessage(saveMessage, updatedTime);
            }
            else if (wasSaved && forceUpdate)
            {
                var shootoutOpponentTeamId = EventTranslator.Translate(penaltyShootoutMessage.TeamNumber).Opponent(); ;
                saveMessage.TeamNumber = EventTranslator.Translate(shootoutOpponentTeamId);
                saveMessage.PlayerId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, shootoutOpponentTeamId, domainPenaltyShootoutId);
                LogEditedMessage(saveMessage, updatedTime);
            }
        }

        public void DeletePenaltyShootout(int domainPenaltyShootoutId, DateTime deletedTime)
        {
            // The score is recalculated first. The save is then deleted separately, since it is
            // found through its parent link and not by domain id.
            UpdatePenaltyShootoutScore();

            DeletePenaltyShootoutSaveIfExists(domainPenaltyShootoutId, deletedTime);

            // Every message stored under the domain shootout id is deleted in one call.
            var penaltyShootoutMessages = _gameActionMessages.GetAllByDomainId(domainPenaltyShootoutId);
            LogDeletedMessages(deletedTime, penaltyShootoutMessages);
        }

        private void DeletePenaltyShootoutSaveIfExists(int domainPenaltyShootoutId, DateTime deletedTime)
        {
            var saveMessage = _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(domainPenaltyShootoutId),
                                                                                   ActionType.ShootoutSave);
            if (saveMessage != null)
            {
                LogDeletedMessage(saveMessage, deletedTime);
            }
        }

        public void EditPenaltyShootout(int domainPenaltyShootoutId,
                                        DateTime editTimeUtc,
                                        TeamId teamId,
                                        int? playerId,
                                        PenaltyOutcome? outcome,
                                        ShotOutcomeZone? outcomeZone,
                                        bool wasSaved,
                                        int retakesCount,
                                        string description)
        {
            // The public entry point resolves the kick, and the overload below picks a subtype
            // from the kick's current VAR state.
            var kickMessage = GetActionMessage(domainPenaltyShootoutId);
            EditPenaltyShootout(kickMessage, domainPenaltyShootoutId, editTimeUtc, teamId, playerId, outcome, outcomeZone, wasSaved, retakesCount, description);
        }

        private void EditPenaltyShootout(ActionMessage kickMessage,
                                         int domainPenaltyShootoutId,
                                         DateTime editTimeUtc,
                                         TeamId teamId,
                                         int? playerId,
                                         PenaltyOutcome? outcome,
                                         ShotOutcomeZone? outcomeZone,
                                         bool wasSaved,
                                         int retakesCount,
                                         string description)
        {
            var subType = ActionSubtype.None;
            // If the kick was overturned by a VAR review, it keeps the overturned subtype on edit.
            // Otherwise the subtype resets to None.
            if (IsActionOverturned(kickMessage.Id))
                subType = ActionSubtype.TakenVarOverturned;

            EditPenaltyShootout(kickMessage, domainPenaltyShootoutId, subType, editTimeUtc, teamId, playerId, outcome, outcomeZone, wasSaved, retakesCount, description);
        }

        /// <summary>
        /// Only this method will add VAR outcome to a penalty taken (which is a shootout kick, in this case).
        /// </summary>
        private void EditPenaltyShootout(int domainPenaltyShootoutId,
                                         DateTime editTimeUtc,
                                         TeamId teamId,
                                         int? playerId,
                                         PenaltyOutcome? outcome,
                                         ShotOutcomeZone? outcomeZone,
                                         bool wasSaved,
                                         int retakesCount,
                                         string description,
                                         VarOutcome? varOutcome)
        {
            var kickMessage = GetActionMessage(domainPenaltyShootoutId);
            // Only ActionOverturned maps to the overturned subtype. Any other VAR outcome,
            // or null, gives None.
            var subType = varOutcome == VarOutcome.ActionOverturned ? ActionSubtype.TakenVarOverturned : ActionSubtype.None;

            // Any VAR outcome, not only an overturn, sets the Var qualifier to "complete". A null
            // outcome removes it, so an edit without VAR clears earlier VAR marking.
            if (varOutcome != null)
            {
                kickMessage.AddOrChangeQualifierValue(ActionQualifierName.Var, "complete");
            }
            else
            {
                kickMessage.RemoveQualifier(ActionQualifierName.Var);
            }

            EditPenaltyShootout(kickMessage, domainPenaltyShootoutId, subType, editTimeUtc, teamId, playerId, outcome, outcomeZone, wasSaved, retakesCount, description);
        }
    }
}
