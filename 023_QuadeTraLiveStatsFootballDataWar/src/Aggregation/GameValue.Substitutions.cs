/*
 * Turns injury, recovery and substitution actions into ActionMessage records and logs each change
 * through GameValue's create, insert, edit, update and delete helpers, keyed by
 * DomainToDwhMappingKey. A recovery starts as a copy of its injury and points back to it through
 * ParentMessageId, and a substitution's In message points to its Out message. Substitutions also
 * add, update or delete keeper-change child messages, depending on CheckIfPlayerIsGoalKeeper or on
 * the goalkeeper flags from the players-on-pitch calculator. Live paths keep the default possible
 * flag and log updates, while edit and insert paths mark messages confirmed (IsPossible false),
 * log them as edited and recalculate goalkeeper statistics.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using Phase = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Phase;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        #region Injury

        /// <summary>
        /// Changes only the player on the existing injury message and logs it as Updated, not
        /// Edited; team and clock stay as they were.
        /// </summary>
        public void AllocateInjuryToPlayer(int domainActionId, int playerId, DateTime editedTimeUtc)
        {
            var injuryMessage = GetActionMessage(domainActionId);
            injuryMessage.PlayerId = playerId;
            LogUpdatedMessage(injuryMessage, editedTimeUtc);
        }

        /// <summary>
        /// Rewrites player, team and clock on the injury, then copies the new player and team onto
        /// its linked recovery, if one exists, so the pair stays consistent. The recovery keeps its
        /// own clock.
        /// </summary>
        public void EditInjury(int domainActionId, TimeSpan phaseTime, int? playerId, TeamId teamId, DateTime editedTimeUtc)
        {
            var injuryMessage = GetActionMessage(domainActionId);
            injuryMessage.PlayerId = playerId;
            injuryMessage.TeamNumber = EventTranslator.Translate(teamId);
            injuryMessage.Clock = phaseTime.ToDwhGameTime();

            // Finds the recovery stored as a child of this injury's plain mapping key; it is null
            // when no recovery has been recorded yet.
            var recoveryMessage = _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(domainActionId), ActionType.Injury);

            if (recoveryMessage != null)
            {
                recoveryMessage.PlayerId = injuryMessage.PlayerId;
                recoveryMessage.TeamNumber = injuryMessage.TeamNumber;
                recoveryMessage.ParentMessageId = injuryMessage.Id;
                LogEditedMessage(recoveryMessage, editedTimeUtc);
            }
            // The injury is logged after its recovery, so both carry the same edit time.
            LogEditedMessage(injuryMessage, editedTimeUtc);
        }

        public void InsertInjury(int domainActionId, int? playerId, GameTime gameTime, TeamId teamId, DateTime insertedTimeUtc, GameActionRelativePosition position)
        {
            // A new injury always starts with the Sustained subtype. The position places it before
            // or after an existing game action instead of appending it.
            var injuryMessage = Extensions.CreateMessage(ActionType.Injury, ActionSubtype.Sustained, gameTime, insertedTimeUtc, teamId);
            injuryMessage.PlayerId = playerId;
            LogInsertedMessage(injuryMessage, insertedTimeUtc, new DomainToDwhMappingKey(domainActionId), position.GameActionId, position.Order);
        }

        public void RecordRecovery(int domainActionId, int domainInjuryId, DateTime actualTimeUtc, GameTime gameTime)
        {
            // Player, team, period and clock are copied from the injury, and the given game time
            // then overrides the copied clock and actual time.
            var recoveryMessage = CreateRecovery(GetActionMessage(domainInjuryId));
            recoveryMessage.SetGameTime(gameTime, actualTimeUtc);
            // The recovery is stored under the domain id plus the Recovered subtype, which is the
            // key EditRecovery and DeleteRecovery look it up by. Injuries use the plain key.
            LogCreatedMessage(recoveryMessage, new DomainToDwhMappingKey(domainActionId, ActionSubtype.Recovered));
        }

        public void EditRecovery(int domainActionId, int domainInjuryId, TimeSpan phaseTime, DateTime editedTimeUtc)
        {
            // Both messages must already exist, because their fields are read without a null
            // check.
            var recoveryMessage = GetActionMessage(new DomainToDwhMappingKey(domainActionId, ActionSubtype.Recovered));
            var injuryMessage = GetActionMessage(domainInjuryId);
            // Player and team are pulled from the current injury, so an injury edited earlier is
            // carried over to its recovery here.
            recoveryMessage.PlayerId = injuryMessage.PlayerId;
            recoveryMessage.TeamNumber = injuryMessage.TeamNumber;
            recoveryMessage.Clock = phaseTime.ToDwhGameTime();
            recoveryMessage.ParentMessageId = injuryMessage.Id;
            LogEditedMessage(recoveryMessage, editedTimeUtc);
        }

        public void InsertRecovery(int domainActionId, int domainInjuryId, GameTime gameTime, DateTime insertedTimeUtc, GameActionRelativePosition position)
        {
            // Works like RecordRecovery, but the message is inserted at a relative position in the
            // log rather than created at the end.
            var injuryMessage = GetActionMessage(domainInjuryId);
            var recoveryMessage = CreateRecovery(injuryMessage);
            recoveryMessage.SetGameTime(gameTime, insertedTimeUtc);
            recoveryMessage.ParentMessageId = injuryMessage.Id;
            LogInsertedMessage(recoveryMessage, insertedTimeUtc,
                               new DomainToDwhMappingKey(domainActionId, ActionSubtype.Recovered), position.GameActionId, position.Order);
        }

        public void DeleteRecovery(int gameActionDomainId, DateTime deleteTimeUtc)
        {
            // Uses the Recovered subtype key. Passing the plain key here would target the injury
            // instead.
            LogDeletedAction(new DomainToDwhMappingKey(gameActionDomainId, ActionSubtype.Recovered), deleteTimeUtc);
        }

        public void DeleteInjury(int gameActionDomainId, DateTime deleteTimeUtc)
        {
            // Deletes only the injury mapping; a recovery under the Recovered key needs a separate
            // DeleteRecovery call.
            LogDeletedAction(new DomainToDwhMappingKey(gameActionDomainId), deleteTimeUtc);
        }

        private static ActionMessage CreateRecovery(ActionMessage injuryMessage)
        {
            // A recovery is always successful and inherits period, clock, actual time, team and
            // player from the injury, with ParentMessageId set to the injury's Id.
            return new ActionMessage {
                ActionType = ActionType.Injury,
                SubType = ActionSubtype.Recovered,
                Success = true,
                Period = injuryMessage.Period,
                PeriodType = injuryMessage.PeriodType,
                Clock = injuryMessage.Clock,
                TimeActual = injuryMessage.TimeActual,
                ParentMessageId = injuryMessage.Id,
                TeamNumber = injuryMessage.TeamNumber,
                PlayerId = injuryMessage.PlayerId
            };
        }

        #endregion

        #region Substitution

        /// <summary>
        /// Live entry point for one side of a substitution. It resumes an interrupted game at the
        /// event's game time, logs the In or Out message, then adds any keeper-change children. It
        /// returns the message so callers can link the other side to it.
        /// </summary>
        internal ActionMessage AddSubstitution(int domainSubstitutionId, GameTime gameTime, DateTime utcEventTime,
                                               int playerId, bool isOut, TeamId teamId)
        {
            ResumeInterruptedGame(gameTime.Time, utcEventTime);

            var substitutionMessage = CreateSubstitution(domainSubstitutionId, isOut, gameTime, utcEventTime, playerId, teamId);
            var mappingKey = DomainToDwhMappingKey.CreateSubstitutionKey(domainSubstitutionId, isOut);
            LogCreatedAsParentOrLinkedMessage(substitutionMessage, mappingKey);

            // Out and In take different keeper-change paths, so either side may arrive first and
            // the FromPlayer and ToPlayer pair still gets built once both exist.
            if (isOut)
                AddKeeperChangeWhenSubIsOut(domainSubstitutionId, substitutionMessage, playerId);
            else
                AddKeeperChangeWhenSubIsIn(domainSubstitutionId, substitutionMessage);

            return substitutionMessage;
        }

        /// <summary>
        /// Sets a player on one side of a substitution. If that side has no message yet, the other
        /// side must already exist, because its period and clock supply the game time for the new
        /// message.
        /// </summary>
        internal void AddPlayerToSubstitution(int domainSubstitutionId, DateTime utcEventTime,
                                              int playerId, bool isOut, TeamId teamId)
        {
            var substitutionMessageKey = DomainToDwhMappingKey.CreateSubstitutionKey(domainSubstitutionId, isOut);
            var substitutionMessage = GetActionMessage(substitutionMessageKey);

            if (substitutionMessage != null)
            {
                substitutionMessage.PlayerId = playerId;
                substitutionMessage.TeamNumber = EventTranslator.Translate(teamId);
                LogUpdatedMessage(substitutionMessage, utcEventTime);
            }
            else
            {
                // Flipping isOut fetches the opposite side; for example, adding the Out player
                // reads the time from the existing In message.
                var gameTimeKey = DomainToDwhMappingKey.CreateSubstitutionKey(domainSubstitutionId, !isOut);
                var gameTimeActionMessage = GetActionMessage(gameTimeKey);
                var gameTime = new GameTime(new Phase(gameTimeActionMessage.Period, gameTimeActionMessage.PeriodType), gameTimeActionMessage.Clock);
                var subMessage = AddSubstitution(domainSubstitutionId, gameTime, utcEventTime, playerId, isOut, teamId);
                // A newly created Out message gets a new Id, so the existing In message is
                // re-parented to it and logged again.
                if (isOut)
                {
                    gameTimeActionMessage.ParentMessageId = subMessage.Id;
                    LogUpdatedMessage(gameTimeActionMessage, utcEventTime);
                }
            }

            var goalKeeperChangeKey = DomainToDwhMappingKey.CreateKeeperChangeKey(domainSubstitutionId, isOut);
            var goalKeeperChange = GetActionMessage(goalKeeperChangeKey);
            // Keeper changes are refreshed from this substitution onward when a keeper change
            // already exists for this side or the player is a goalkeeper. Passing false logs any
            // change as Updated rather than Edited.
            var isGoalKeeper = CheckIfPlayerIsGoalKeeper(domainSubstitutionId, playerId);

            if (goalKeeperChange != null || isGoalKeeper)
                UpdateGoalKeeperChangesFromActionId(domainSubstitutionId, utcEventTime, false);
        }

        /// <summary>
        /// Edits both sides at once. A missing side is inserted next to the domain action, and an
        /// existing side is rewritten with the new time, team and player.
        /// </summary>
        internal void EditSubstitution(DateTime editTime, int domainSubstitutionId, TimeSpan phaseTime,
                                       TeamId teamId, int inPlayerId, int outPlayerId)
        {
            var actionMessages = GetActionMessagesByDomainId(domainSubstitutionId);
            var inMessage = actionMessages.FirstOrDefault(m => m.SubType == ActionSubtype.In);
            var outMessage = actionMessages.FirstOrDefault(m => m.SubType == ActionSubtype.Out);

            // The previous Out player is captured before the edit overwrites it, so that replacing
            // a goalkeeper can still be detected.
            var oldOutPlayerId = outMessage?.PlayerId;

            var inSubstitutionMessage = InsertOrEditSub(inMessage, editTime, domainSubstitutionId, phaseTime, teamId, inPlayerId, false);
            var outSubstitutionMessage = InsertOrEditSub(outMessage, editTime, domainSubstitutionId, phaseTime, teamId, outPlayerId, true);
            // The In message always ends up parented to the Out message. It is logged again only
            // when the Out message was newly inserted in this call.
            inSubstitutionMessage.ParentMessageId = outSubstitutionMessage.Id;
            if (outMessage == null)
                LogEditedMessage(inSubstitutionMessage, editTime);

            // Example: old Out player 7 is the goalkeeper and the new Out player 9 is not. This
            // flag is true, so keeper changes are recomputed and the one for player 7 can be
            // deleted.
            var addPlayerWasPlayerGoalKeeperChange = oldOutPlayerId != null && oldOutPlayerId != outPlayerId &&
                                                     CheckIfPlayerIsGoalKeeper(domainSubstitutionId, oldOutPlayerId.Value);
            var addPlayerGoalKeeperChange = CheckIfPlayerIsGoalKeeper(domainSubstitutionId, outPlayerId);
            if (addPlayerWasPlayerGoalKeeperChange || addPlayerGoalKeeperChange)
            {
                // Keeper changes are recomputed from this substitution onward as confirmed edits,
                // and statistics are then recalculated from the Out message.
                UpdateGoalKeeperChangesFromActionId(domainSubstitutionId, editTime, true);
                RecalculateGoalKeeperStatistics(outSubstitutionMessage.Id, editTime);
            }
        }

        private ActionMessage InsertOrEditSub(ActionMessage subMessage, DateTime editTime, int domainSubstitutionId,
                                              TimeSpan phaseTime, TeamId teamId, int playerId, bool isOut)
        {
            if (subMessage == null)
            {
                // With no message to copy the time from, the phase comes from the domain action in
                // the action log, and its phase type is translated into the warehouse form.
                var action = _actionLogAggregator.GetAction(FixtureId, domainSubstitutionId);
                var phase = action.Phase;
                var gameTime = new GameTime(new Phase(phase.Number, EventTranslator.Translate(phase.Type)), phaseTime);
                // Out is placed before the domain action and In after it, keeping the Out-then-In
                // order in the log.
                subMessage = InsertSubstitution(domainSubstitutionId, gameTime, teamId, playerId, isOut, editTime, new GameActionRelativePosition(action.Id, isOut ? RelativeOrder.Before : RelativeOrder.After));
            }
            else
                EditSubstitution(editTime, phaseTime, subMessage, teamId, playerId);
            return subMessage;
        }

        internal void ConfirmSubstitutions(int[] substitutionIds, DateTime eventTimeUtc)
        {
            // Each id is confirmed on its own, so an empty array does nothing.
            substitutionIds.ForEach(subId =>
                ConfirmGameAction(subId, eventTimeUtc));
        }

        /// <summary>
        /// Overwrites player, clock and team in place and logs an Edited change. The period is not
        /// touched, so only time within the current phase can move.
        /// </summary>
        private void EditSubstitution(DateTime editTime, TimeSpan phaseTime, ActionMessage originalSub,
                                      TeamId teamId, int? playerId)
        {
            originalSub.PlayerId = playerId;
            originalSub.Clock = phaseTime.ToDwhGameTime();
            originalSub.TeamNumber = EventTranslator.Translate(teamId);
            LogEditedMessage(originalSub, editTime);
        }

        private ActionMessage CreateSubstitution(int subDomainId, bool isOut, GameTime gameTime, DateTime utcEventTime, int? playerId, TeamId teamId)
        {
            var actionSubtype = isOut ? ActionSubtype.Out : ActionSubtype.In;
            var substitutionMessage = Extensions.CreateMessage(ActionType.Substitution, actionSubtype, gameTime, utcEventTime, teamId);
            // Applies the class's default possible flag; confirmed paths override it afterward.
            SetDefaultPossibleFlag(substitutionMessage);
            substitutionMessage.PlayerId = playerId;

            if (!isOut)
            {
                // An In message links to the Out message when it exists; 0 means no parent. Out
                // messages are never given a parent here.
                var outActionMessage = GetActionMessage(DomainToDwhMappingKey.CreateSubstitutionKey(subDomainId, true));
                substitutionMessage.ParentMessageId = outActionMessage?.Id ?? 0;
            }
            return substitutionMessage;
        }

        private ActionMessage CreateConfirmedSubstitution(int subDomainId, bool isOut, GameTime gameTime, DateTime utcEventTime, int? playerId, TeamId teamId)
        {
            var substitutionMessage = CreateSubstitution(subDomainId, isOut, gameTime, utcEventTime, playerId, teamId);
            // Runs after CreateSubstitution so that this value replaces the default possible flag.
            substitutionMessage.IsPossible = false;
            return substitutionMessage;
        }

        /// <summary>
        /// Deletes every message for the action whose player matches, whatever its side. It returns
        /// early when the action has no messages.
        /// </summary>
        public void DeletePlayerFromSubstitution(int domainActionId, int playerId, DateTime deletedTimeUtc)
        {
            var actionMessages = GetActionMessagesByDomainId(domainActionId);
            if (actionMessages == null || actionMessages.Length == 0)
                return;

            var messagesToDelete = actionMessages.Where(m => m.PlayerId.HasValue && m.PlayerId.Value == playerId).ToArray();

            foreach (var actionMessage in messagesToDelete)
            {
                LogDeletedMessage(actionMessage, deletedTimeUtc);
                
                // Only a deleted Out message leaves an In message pointing at a removed parent, so
                // the In message is reset to parent 0 and logged as Updated.
                if (actionMessage.SubType != ActionSubtype.Out)
                    continue;

                var subInMessage = GetActionMessage(DomainToDwhMappingKey.CreateSubstitutionKey(domainActionId, false));
                if (subInMessage != null)
                {
                    subInMessage.ParentMessageId = 0;
                    LogUpdatedMessage(subInMessage, deletedTimeUtc);
                }
            }

            // The ToPlayer keeper change is removed only when an Out substitution was deleted;
            // deleting just the In player leaves it in place.
            var hasOutSub = messagesToDelete.Any(m =>
                m.ActionType == ActionType.Substitution && m.SubType == ActionSubtype.Out);

            if (!hasOutSub) return;

            var keeperChageTo = DomainToDwhMappingKey.CreateKeeperChangeToKey(domainActionId);
            var keeperChangeMessage = GetActionMessage(keeperChageTo);

            if (keeperChangeMessage != null)
                DeleteGameAction(keeperChangeMessage, keeperChageTo, deletedTimeUtc);
        }

        public void DeleteSubstitution(int domainActionId, DateTime deletedTimeUtc)
        {
            var actionMessages = GetActionMessagesByDomainId(domainActionId);
            if (actionMessages == null || actionMessages.Length == 0)
                return;

            // Removes every message stored for the action, keeper-change children included if the
            // lookup returns them.
            actionMessages.ForEach(actionMessage => { LogDeletedMessage(actionMessage, deletedTimeUtc); });

            // Recomputes keeper changes for the whole fixture instead of from this action, since
            // the removed substitution no longer gives a starting point; null recalculates
            // statistics without a starting message.
            UpdateGoalKeeperChanges(deletedTimeUtc, true);
            RecalculateGoalKeeperStatistics(null, deletedTimeUtc);
        }

        public void InsertSubstitution(int domainSubstitutionId, GameTime gameTime, TeamId teamId, int inPlayerId, int outPlayerId, DateTime insertedTimeUtc, GameActionRelativePosition position)
        {
            // Out is inserted first, so the In message created next finds it and links to it as a
            // child.
            var outSubstitutionMessage = InsertSubstitution(domainSubstitutionId, gameTime, teamId, outPlayerId, true, insertedTimeUtc, position);
            var inPlayerMapping = new GameActionRelativePosition(domainSubstitutionId, RelativeOrder.After);
            InsertSubstitution(domainSubstitutionId, gameTime, teamId, inPlayerId, false, insertedTimeUtc, inPlayerMapping);

            // Only the Out player is checked here, because a goalkeeper leaving the pitch is what
            // starts a keeper change.
            if (CheckIfPlayerIsGoalKeeper(domainSubstitutionId, outPlayerId))
            {
                UpdateGoalKeeperChangesFromActionId(domainSubstitutionId, insertedTimeUtc, true);
                RecalculateGoalKeeperStatistics(outSubstitutionMessage.Id, insertedTimeUtc);
            }
        }

        private ActionMessage InsertSubstitution(int domainSubstitutionId, GameTime gameTime, TeamId teamId, int playerId, bool isOut, DateTime insertedTimeUtc,
            GameActionRelativePosition position)
        {
            // Inserted substitutions are always confirmed, with IsPossible set to false.
            var substitutionMessage = CreateConfirmedSubstitution(domainSubstitutionId, isOut, gameTime, insertedTimeUtc, playerId, teamId);
            var mappingKey = DomainToDwhMappingKey.CreateSubstitutionKey(domainSubstitutionId, isOut);

            // A non-zero parent means an In message whose Out already exists. It is then logged as
            // a confirmed child placed after its parent, and the given position is used only for
            // unlinked messages.
            if (substitutionMessage.ParentMessageId != 0)
                LogCreatedLinkedMessage(substitutionMessage, mappingKey, (int)RelativeOrder.After, true);
            else
                LogInsertedMessage(substitutionMessage, insertedTimeUtc, mappingKey, position.GameActionId, position.Order);
            return substitutionMessage;
        }

        private void UpdateGoalKeeperChangesFromActionId(int fromDomainActionId, DateTime utcEventTime, bool isConfirmed)
        {
            // Asks the players-on-pitch calculator only for changes from this domain action
            // onward, so earlier substitutions are left untouched.
            var substitutionChanges = _playersOnPitchCalculator.GetSubstitutionChangesFromAction(FixtureId, fromDomainActionId);
            UpdateGoalKeeperChanges(substitutionChanges, utcEventTime, isConfirmed);
        }

        private void UpdateGoalKeeperChanges(DateTime utcEventTime, bool isConfirmed)
        {
            // Covers every substitution in the fixture, as needed after a deletion.
            var substitutionChanges = _playersOnPitchCalculator.GetSubstitutionChanges(FixtureId);
            UpdateGoalKeeperChanges(substitutionChanges, utcEventTime, isConfirmed);
        }

        private void UpdateGoalKeeperChanges(SubstitutionChange[] substitutionChanges, DateTime utcEventTime, bool isConfirmed)
        {
            foreach (var substitutionChange in substitutionChanges)
            {
                // The isOut=true key fetches the Out message and isOut=false fetches the In
                // message, whatever the variable names say. The Out side gets the FromPlayer
                // keeper change and the In side gets ToPlayer.
                var subInMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateSubstitutionKey(substitutionChange.GameActionId, true));
                var subOutMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateSubstitutionKey(substitutionChange.GameActionId, false));
                if (subInMessage != null)
                    HandleKeeperChangeForEditFromSubstitution(subInMessage, utcEventTime, ActionSubtype.FromPlayer,
                        DomainToDwhMappingKey.CreateKeeperChangeFromKey(substitutionChange.GameActionId), substitutionChange.GoalKeeperChange, isConfirmed);

                if (subOutMessage != null)
                    HandleKeeperChangeForEditFromSubstitution(subOutMessage, utcEventTime, ActionSubtype.ToPlayer,
                        DomainToDwhMappingKey.CreateKeeperChangeToKey(substitutionChange.GameActionId), substitutionChange.GoalKeeperChange, isConfirmed);
            }
        }

        private void AddKeeperChangeWhenSubIsIn(int domainSubstitutionId, ActionMessage substitutionMessage)
        {
            // A FromPlayer keeper change exists only if the Out player was found to be a
            // goalkeeper, so the incoming player gets a ToPlayer change only in that case.
            if (_gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateKeeperChangeFromKey(domainSubstitutionId)) == null)
                return;

            AddKeeperChangeFromSubstitution(substitutionMessage, ActionSubtype.ToPlayer,
                DomainToDwhMappingKey.CreateKeeperChangeToKey(domainSubstitutionId));
        }

        private void AddKeeperChangeWhenSubIsOut(int domainSubstitutionId, ActionMessage substitutionMessage, int playerId)
        {
            // A substitution whose Out player is not a goalkeeper creates no keeper change at all.
            if (!CheckIfPlayerIsGoalKeeper(domainSubstitutionId, playerId))
                return;

            AddKeeperChangeFromSubstitution(substitutionMessage, ActionSubtype.FromPlayer,
                DomainToDwhMappingKey.CreateKeeperChangeFromKey(domainSubstitutionId), false);

            // If the In side was recorded first, its ToPlayer keeper change is added now, because
            // AddKeeperChangeWhenSubIsIn found no FromPlayer change at that time.
            var outSubMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreateSubstitutionKey(domainSubstitutionId, false));
            if (outSubMessage != null)
            {
                AddKeeperChangeFromSubstitution(outSubMessage, ActionSubtype.ToPlayer,
                    DomainToDwhMappingKey.CreateKeeperChangeToKey(domainSubstitutionId));
            }
        }

        private void HandleKeeperChangeForEditFromSubstitution(ActionMessage substitutionMessage, DateTime utcEventTime,
            ActionSubtype actionSubtype, DomainToDwhMappingKey mappingKey, bool isGoalKeeperChange, bool isConfirmed)
        {
            // The calculator's flag and the existing message decide the case. A missing message
            // with the flag set is created, a missing one without the flag does nothing, an
            // existing one without the flag is deleted, and an existing one with the flag is
            // synced.
            var goalKeeperChange = _gameActionMessages.GetByDomainId(mappingKey);
            if (goalKeeperChange == null)
            {
                if (isGoalKeeperChange)
                    AddKeeperChangeFromSubstitution(substitutionMessage, actionSubtype, mappingKey, isConfirmed);

                return;
            }

            if (isGoalKeeperChange)
            {
                /* no changes on keeper change action */
                if ((goalKeeperChange.Clock == substitutionMessage.Clock) &&
                    (goalKeeperChange.TeamNumber == substitutionMessage.TeamNumber) &&
                    (goalKeeperChange.PlayerId == substitutionMessage.PlayerId))
                    return;

                // The keeper change mirrors its substitution's clock, team and player, so edits to
                // the substitution reach it here.
                goalKeeperChange.Clock = substitutionMessage.Clock;
                goalKeeperChange.TeamNumber = substitutionMessage.TeamNumber;
                goalKeeperChange.PlayerId = substitutionMessage.PlayerId;
                // Confirmed paths log an Edited change and live paths log an Updated change,
                // matching how the substitution itself was logged.
                if (isConfirmed)
                    LogEditedMessage(goalKeeperChange, utcEventTime);
                else
                    LogUpdatedMessage(goalKeeperChange, utcEventTime);
            }
            else
            {
                LogDeletedMessage(goalKeeperChange, utcEventTime);
            }
        }

        private void AddKeeperChangeFromSubstitution(ActionMessage substitutionMessage, ActionSubtype actionSubtype, DomainToDwhMappingKey mappingKey, bool isEditOrInsert = false)
        {
            // The keeper change is a child of the substitution message, with the given FromPlayer
            // or ToPlayer subtype.
            var subInMessage = substitutionMessage.CreateChildAction(ActionType.KeeperChange, actionSubtype);
            // Live additions keep the default possible flag, while edit and insert paths mark the
            // change confirmed so it matches its confirmed substitution.
            if (!isEditOrInsert)
                SetDefaultPossibleFlag(subInMessage);
            else
                subInMessage.IsPossible = false;

            LogCreatedLinkedMessage(subInMessage, mappingKey, 2, isEditOrInsert);
        }
        #endregion
    }
}
