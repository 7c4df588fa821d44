/*
 * Keeps the warehouse action messages of one penalty in step with domain changes. The messages are
 * the foul, foul won, awarded, taken, retakes, save, goal and comment, each found in the shared
 * `_gameActionMessages` collection by a key built from the domain penalty id. Live feed calls
 * (`ConfirmPenaltyGoal`, `AssignPenaltyOutcomeLocation`, `AssignPenaltySave`, `RetakePenalty`)
 * each touch one or two messages. `EditPenalty` rebuilds the whole chain in a fixed order:
 * awarded, then foul and foul won, VAR qualifier, retakes, outcome, save and comment. Every change
 * is recorded through the `Log*` methods rather than by changing the collection directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using DomainId = System.Int32;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        static private bool PenaltyOutcomeChanged(ActionMessage message, PenaltyOutcome? outcome)
        {
            // This reports whether the stored on/off target qualifiers disagree with the new
            // outcome. No outcome expects neither qualifier, ShotOff expects OffTarget, and Goal or
            // ShotOn expects OnTarget. Any other outcome always counts as changed.
            return outcome switch
            {
                null => message.ContainsQualifier(ActionQualifierName.OffTarget) ||
                        message.ContainsQualifier(ActionQualifierName.OnTarget),
                PenaltyOutcome.ShotOff => !message.ContainsQualifier(ActionQualifierName
                    .OffTarget),
                PenaltyOutcome.Goal or PenaltyOutcome.ShotOn => !message.ContainsQualifier(ActionQualifierName
                    .OnTarget),
                _ => true
            };
        }

        static private bool ShotOutcomeZoneChanged(ActionMessage message, ShotOutcomeZone? outcome)
        {
            // With no zone, a GoalMouth qualifier still present on the message means the zone was
            // removed, so that counts as a change.
            if (outcome == null)
                return message.ContainsQualifier(ActionQualifierName.GoalMouth);

            // With a zone set, the stored GoalMouth qualifier has to carry the translated zone
            // value. Otherwise the zone counts as changed.
            return !message.ContainsQualifier(ActionQualifierName.GoalMouth, EventTranslator.Translate(outcome.Value));
        }

        /// <summary>
        /// The message may be null, and then nothing happens. Otherwise GoalMouth is set to the
        /// translated zone or removed, which is the state `ShotOutcomeZoneChanged` later checks
        /// against.
        /// </summary>
        static private void AssignPenaltyOutcomeGoalMouth(ActionMessage? message, ShotOutcomeZone? section)
        {
            if (section.HasValue)
                message?.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(section));
            else
                message?.RemoveQualifier(ActionQualifierName.GoalMouth);
        }

        /// <summary>
        /// Marks the penalty goal message as confirmed and records it as updated at the given time.
        /// </summary>
        internal void ConfirmPenaltyGoal(DomainId domainPenaltyId, DateTime updatedTime)
        {
            var penaltyGoalMessage = GetActionMessage(DomainToDwhMappingKey.CreatePenaltyGoalKey(domainPenaltyId));
            penaltyGoalMessage.Confirm();

            LogUpdatedMessage(penaltyGoalMessage, updatedTime);
        }

        /// <summary>
        /// The taken message always gets the zone. The goal message may be absent, and then only
        /// the taken message is changed and logged.
        /// </summary>
        internal void AssignPenaltyOutcomeLocation(DomainId domainPenaltyId, DateTime updatedTime, ShotOutcomeZone section)
        {
            var penaltyOutcomeMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyTakenKey(domainPenaltyId));
            AssignPenaltyOutcomeGoalMouth(penaltyOutcomeMessage, section);
            LogUpdatedMessage(penaltyOutcomeMessage, updatedTime);

            var penaltyGoalMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyGoalKey(domainPenaltyId));
            if (penaltyGoalMessage == null)
                return;

            AssignPenaltyOutcomeGoalMouth(penaltyGoalMessage, section);
            LogUpdatedMessage(penaltyGoalMessage, updatedTime);
        }

        /// <summary>
        /// Feed path: `isEditedByUser` is false, so `HandlePenaltySave` never realigns the clock,
        /// team or keeper of an existing save.
        /// </summary>
        internal void AssignPenaltySave(DomainId domainPenaltyId, DateTime time, bool wasSaved)
        {
            HandlePenaltySave(domainPenaltyId, time, wasSaved, false);
        }

        /// <summary>
        /// Three cases, in order. An existing save with `wasSaved` false is deleted and the method
        /// stops. A missing save with `wasSaved` true is created as a child of the taken message.
        /// On user edits, any save, including one just created, is then realigned with the taken
        /// message.
        /// </summary>
        private void HandlePenaltySave(DomainId domainPenaltyId, DateTime time, bool wasSaved, bool isEditedByUser)
        {
            var penaltySaveMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltySaveKey(domainPenaltyId));

            if (penaltySaveMessage != null && !wasSaved)
            {
                LogDeletedMessage(penaltySaveMessage, time);
                return;
            }
            if (penaltySaveMessage == null && wasSaved)
            {
                var parentMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyTakenKey(domainPenaltyId));
                // The save belongs to the side that did not take the penalty. Its player is that
                // side's active goalkeeper at this penalty, as reported by the players-on-pitch
                // calculator.
                var opposingTeam = EventTranslator.Translate(parentMessage.TeamNumber).Opponent();
                var goalKeeperId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, opposingTeam, domainPenaltyId);
                penaltySaveMessage = parentMessage.CreateChildAction(ActionType.Save, ActionSubtype.None);
                penaltySaveMessage.TeamNumber = EventTranslator.Translate(opposingTeam);
                penaltySaveMessage.PlayerId = goalKeeperId;
                penaltySaveMessage.Success = true;
                penaltySaveMessage.Area = ActionArea.Undefined;

                LogCreatedLinkedMessage(penaltySaveMessage, DomainToDwhMappingKey.CreatePenaltySaveKey(domainPenaltyId), 1, true);
            }
            if (penaltySaveMessage != null && isEditedByUser)
            {
                var penaltyTakenMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyTakenKey(domainPenaltyId));

                // A save whose clock differs from the taken message, or which carries the taker's
                // own team, is out of date. For example, after the taker's team is edited, the
                // save would still show the old opponent, so team, keeper and clock are reset.
                if (penaltyTakenMessage.Clock != penaltySaveMessage.Clock || penaltyTakenMessage.TeamNumber == penaltySaveMessage.TeamNumber)
                {
                    var opposingTeam = EventTranslator.Translate(penaltyTakenMessage.TeamNumber).Opponent();
                    var goalKeeperId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, opposingTeam, domainPenaltyId);

                    penaltySaveMessage.Clock = penaltyTakenMessage.Clock;
                    penaltySaveMessage.TeamNumber = EventTranslator.Translate(opposingTeam);
                    penaltySaveMessage.PlayerId = goalKeeperId;
                    LogEditedMessage(penaltySaveMessage, time);
                }
            }
        }

        /// <summary>
        /// Does nothing without a taken message. Otherwise it removes the goal and save, then marks
        /// the taken message as Retaken so it no longer stands as the final kick.
        /// </summary>
        internal void RetakePenalty(DomainId domainPenaltyId, DateTime eventTimeUtc)
        {
            var penaltyTakenMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyTakenKey(domainPenaltyId));
            if (penaltyTakenMessage == null)
                return;

            DeletePenaltyGoal(domainPenaltyId, eventTimeUtc, true);

            var penaltySaveMessage = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltySaveKey(domainPenaltyId));
            if (penaltySaveMessage != null)
                LogDeletedMessage(penaltySaveMessage, eventTimeUtc);

            penaltyTakenMessage.SubType = ActionSubtype.Retaken;

            LogUpdatedMessage(penaltyTakenMessage, eventTimeUtc);
        }

        internal void EditPenalty(DomainId domainPenaltyId, DateTime editTimeUtc, TimeSpan penaltyAwardedPhaseTime,
            TeamId penaltyAwardedToTeamId, Location? foulLocation, DomainId? foulCommitterId, PenaltyReason? penaltyReason,
            DomainId? penaltyFoulAgainstPlayerId, DomainId? penaltyTakerId, TimeSpan penaltyTakenPhaseTime, 
            PenaltyOutcome? outcome, bool wasSaved, ShotOutcomeZone? outcomeSection, int retakesCount, string? description, DomainId? causedByActionId)
        {
            var penaltyFoulKey = DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId);
            var penaltyFoulWonKey = DomainToDwhMappingKey.CreatePenaltyFoulWonKey(domainPenaltyId);
            var penaltyAwardedKey = DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId);

            // The awarded message is used without a null check, so it must already be stored for
            // this penalty.
            var penaltyAwarded = _gameActionMessages.GetByDomainId(penaltyAwardedKey);
                penaltyAwarded.Clock = penaltyAwardedPhaseTime.ToDwhGameTime();
                penaltyAwarded.TeamNumber = EventTranslator.Translate(penaltyAwardedToTeamId);
                penaltyAwarded.PlayerId = penaltyTakerId;
                penaltyAwarded.SubType = ActionSubtype.Awarded;
                penaltyAwarded.Area = ActionArea.Offensive;

            // Both game times take the period from the awarded message, so the taken time is read
            // as lying in the same phase as the award.
            var penaltyAwardedGameTime = new GameTime(new Phase(penaltyAwarded.Period, penaltyAwarded.PeriodType), penaltyAwardedPhaseTime);
            var penaltyTakenGameTime = new GameTime(new Phase(penaltyAwarded.Period, penaltyAwarded.PeriodType), penaltyTakenPhaseTime);

            // When VAR overturned the award, every dependent message is deleted. The awarded
            // message is kept, marked VarOverturned and detached from its foul, and no further
            // edits are applied.
            if (IsActionOverturned(penaltyAwarded.Id))
            {
                DeletePenaltyActionsOnVarOverturned(domainPenaltyId, editTimeUtc);

                penaltyAwarded.SubType = ActionSubtype.VarOverturned;
                penaltyAwarded.ParentMessageId = 0;
                LogEditedMessage(penaltyAwarded, editTimeUtc);
                return;
            }

            // With no causing action, the penalty has its own foul. A new foul is inserted just
            // before the awarded message, and the awarded message becomes the foul's child.
            if (causedByActionId == null)
            {
                var penaltyFoul = HandlePenaltyFoul(domainPenaltyId, editTimeUtc, penaltyAwardedGameTime, penaltyAwardedToTeamId,
                    foulLocation, foulCommitterId, penaltyReason,
                    insert: message => LogInsertedMessage(message, editTimeUtc, penaltyFoulKey, penaltyAwardedKey, RelativeOrder.Before),
                    edit: message => LogEditedMessage(message, editTimeUtc));

                HandlePenaltyFoulWon(domainPenaltyId, penaltyAwarded, penaltyFoul, editTimeUtc, penaltyFoulAgainstPlayerId, LogEditedMessage);
                
                penaltyAwarded.ParentMessageId = penaltyFoul.Id;
            }
            else
            {
                // Another action caused the penalty, so this penalty's own foul and foul won are
                // removed and the awarded message has no parent.
                LogDeletedMessageIfExists(penaltyFoulKey, editTimeUtc);
                LogDeletedMessageIfExists(penaltyFoulWonKey, editTimeUtc);
                penaltyAwarded.ParentMessageId = 0;
            }
            
            if (!HasVar(penaltyAwarded.Id))
                penaltyAwarded.RemoveQualifier(ActionQualifierName.Var);
            else
            {
                // The Var qualifier reads "complete" once the VAR message carries an Outcome
                // qualifier, and "review" until then.
                var varMessage = GetVarForAction(penaltyAwarded.Id);
                penaltyAwarded.AddOrChangeQualifierValue(ActionQualifierName.Var,
                    varMessage.ContainsQualifier(ActionQualifierName.Outcome) ? "complete" : "review");
            }
            LogEditedMessage(penaltyAwarded, editTimeUtc);
            
            // Retakes are stamped with the awarded message's game time, while the final kick below
            // uses the taken phase time.
            HandlePenaltyRetakes(domainPenaltyId, penaltyAwarded, penaltyAwarded.GetGameTime(), outcome, outcomeSection, retakesCount, editTimeUtc);

            AssignPenaltyOutcome(domainPenaltyId, penaltyTakenGameTime, editTimeUtc, outcome, penaltyAwarded, true, outcomeSection);
            // Runs after the outcome, with `isEditedByUser` true, so an existing save is realigned
            // to the taken message as it now stands.
            HandlePenaltySave(domainPenaltyId, editTimeUtc, wasSaved, true);
            HandleComment(description, editTimeUtc, penaltyAwarded, DomainToDwhMappingKey.CreatePenaltyCommentKey(domainPenaltyId));
        }

        /// <summary>
        /// Creates or updates the penalty foul and returns it. Both paths run the same local
        /// update, so new and existing fouls end up with identical fields. The caller's `insert` or
        /// `edit` callback decides how the change is logged.
        /// </summary>
        private ActionMessage HandlePenaltyFoul(DomainId domainPenaltyId, DateTime timeUtc, GameTime gameTime, TeamId awardedToTeamId,
            Location? foulLocation, DomainId? foulCommitterId, PenaltyReason? penaltyReason, Action<ActionMessage> insert, Action<ActionMessage> edit)
        {
            var foulActionKey = DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId);

            var foulMessage = _gameActionMessages.GetByDomainId(foulActionKey);
            if (foulMessage == null)
            {
                // A new foul goes to the opponent of the awarded team, with the subtype translated
                // from the penalty reason. `UpdatePenaltyFoul` then sets these again along with
                // location, player and clock.
                foulMessage = Extensions.CreateMessage(ActionType.Foul, EventTranslator.Translate(penaltyReason),
                    gameTime, timeUtc, awardedToTeamId.Opponent());

                UpdatePenaltyFoul(foulMessage);
                insert(foulMessage);
            }
            else
            {
                UpdatePenaltyFoul(foulMessage);
                edit(foulMessage);
            }
            
            return foulMessage;

            void UpdatePenaltyFoul(ActionMessage penaltyFoul)
            {
                penaltyFoul.SetPitchLocation(foulLocation);
                penaltyFoul.PlayerId = foulCommitterId;
                penaltyFoul.TeamNumber = EventTranslator.Translate(awardedToTeamId.Opponent());
                penaltyFoul.Clock = gameTime.Time;
                penaltyFoul.SubType = EventTranslator.Translate(penaltyReason);
            }
        }   

        internal void HandlePenaltyFoulWon(DomainId domainPenaltyId, ActionMessage penaltyAwarded, ActionMessage? foulMessage, DateTime updateTime,
            DomainId? foulAgainstPlayerId, Action<ActionMessage, DateTime> logUpdate)
        {
            var foulWonDomainKey = DomainToDwhMappingKey.CreatePenaltyFoulWonKey(domainPenaltyId);

            var foulWonMessage = _gameActionMessages.GetByDomainId(foulWonDomainKey);

            //no foul won, no player
            if (foulWonMessage == null && foulAgainstPlayerId == null)
                return;

            //foul won exists, no player
            if (foulWonMessage != null && foulAgainstPlayerId == null)
            {
                LogDeletedMessage(foulWonMessage, updateTime);
                return;
            }

            //foul won exists
            if (foulWonMessage != null)
            {
                UpdateFoulWonMessage(foulWonMessage);
                logUpdate(foulWonMessage, updateTime);
                return;
            }

            //no foul won, create new
            foulWonMessage = Extensions.CreateMessage(ActionType.FoulWon, ActionSubtype.None, foulMessage!.GetGameTime(), foulMessage.TimeActual, 
                EventTranslator.Translate(penaltyAwarded.TeamNumber));
            // Creating a foul won reads the foul message's time, so callers must pass a non-null
            // foul whenever no foul won exists yet and a fouled player is given.
            UpdateFoulWonMessage(foulWonMessage);
            LogCreatedLinkedMessage(foulWonMessage, foulWonDomainKey, 1, true);

            // The foul won copies game time, parent id and `IsPossible` from the foul. Its team is
            // the awarded team, that is, the side that was fouled.
            void UpdateFoulWonMessage(ActionMessage action)
            {
                action.SetGameTime(foulMessage);
                action.PlayerId = foulAgainstPlayerId;
                action.TeamNumber = penaltyAwarded.TeamNumber;
                action.ParentMessageId = foulMessage.Id;
                action.IsPossible = foulMessage.IsPossible;
            }
        }

        internal void HandlePenaltyRetakes(DomainId domainPenaltyId, ActionMessage penaltyAwardedMessage, GameTime gameTime,
            PenaltyOutcome? penaltyOutcome, ShotOutcomeZone? outcomeZone, int newRetakesCount, DateTime actualTimeUtc)
        {
            // Existing retakes are the Retaken PenaltyKick children of the awarded message,
            // indexed in collection order.
            var existingRetakes = _gameActionMessages.Where(m =>
                m.ParentMessageId == penaltyAwardedMessage.Id 
                && m.ActionType == ActionType.PenaltyKick 
                && m.SubType == ActionSubtype.Retaken).ToArray();
            
            var currentRetakesCount = existingRetakes.Length;
            // The first min(new, current) retakes are edited, and the rest are inserted or
            // deleted. Example: current 3, new 1 edits index 0 and deletes indices 1 and 2.
            // Current 1, new 3 edits index 0 and inserts retake numbers 1 and 2.
            var editToIndex = Math.Min(newRetakesCount, currentRetakesCount);

            EditPenaltyRetakes(existingRetakes, penaltyAwardedMessage, actualTimeUtc, gameTime, penaltyOutcome, outcomeZone, editToIndex);
            
            if (newRetakesCount > currentRetakesCount)
                InsertPenaltyRetakes(domainPenaltyId, penaltyAwardedMessage, currentRetakesCount, newRetakesCount);
            else if (currentRetakesCount > newRetakesCount)
                DeletePenaltyRetakes(existingRetakes, actualTimeUtc, newRetakesCount, currentRetakesCount);
        }

        /// <summary>
        /// Retake numbers are zero-based and continue from the current count, so existing retakes
        /// keep their numbers.
        /// </summary>
        private void InsertPenaltyRetakes(DomainId domainPenaltyId, ActionMessage penaltyAwardedMessage,
            int insertFromIndex, int insertToIndex)
        {
            for (var retakeNumber = insertFromIndex; retakeNumber < insertToIndex; retakeNumber++)
                InsertPenaltyRetake(domainPenaltyId, penaltyAwardedMessage, retakeNumber);
        }

        /// <summary>
        /// Every kept retake receives the final outcome and zone. Example: a retake with Success
        /// true and a new outcome of ShotOff gets `outcomeChanged` true and `resultsInGoalNow`
        /// false.
        /// </summary>
        private void EditPenaltyRetakes(IReadOnlyList<ActionMessage> penaltyRetakesMessages, ActionMessage penaltyAwardedMessage, DateTime actualTimeUtc,
            GameTime gameTime, PenaltyOutcome? penaltyOutcome, ShotOutcomeZone? outcomeZone, int editToIndex)
        {
            var penaltyGoal = penaltyOutcome == PenaltyOutcome.Goal;
            for (var retakeNumber = 0; retakeNumber < editToIndex; retakeNumber++)
            {
                bool retakeWasGoal = penaltyRetakesMessages[retakeNumber].Success == true;
                EditPenaltyTakeOrRetake(penaltyRetakesMessages[retakeNumber], gameTime, penaltyAwardedMessage,
                    outcomeChanged: retakeWasGoal != penaltyGoal, resultsInGoalNow: penaltyGoal, actualTimeUtc,
                    editedByUser: true, penaltyOutcome, outcomeZone);
            }
        }

        /// <summary>
        /// Deletes only the tail, from the new count up to the old count, so earlier retakes
        /// survive.
        /// </summary>
        private void DeletePenaltyRetakes(IReadOnlyList<ActionMessage> penaltyRetakesMessages, DateTime actualTimeUtc,
            int deleteFromIndex, int deleteToIndex)
        {
            for (var retakeNumber = deleteFromIndex; retakeNumber < deleteToIndex; retakeNumber++)
                LogDeletedMessages(actualTimeUtc, penaltyRetakesMessages[retakeNumber]);
        }

        /// <summary>
        /// The awarded message must exist, since its id is read directly. Both Taken and Retaken
        /// kicks under it are deleted along with the foul, goal, save, foul won and comment. The
        /// awarded message itself is left for the caller to mark.
        /// </summary>
        private void DeletePenaltyActionsOnVarOverturned(DomainId domainPenaltyId, DateTime actualTimeUtc)
        {
            var penaltyAwarded = _gameActionMessages.GetByDomainId(DomainToDwhMappingKey.CreatePenaltyAwardedKey(domainPenaltyId));
            var penaltyRetakes = _gameActionMessages
                .Where(m => m.ParentMessageId == penaltyAwarded.Id && m.ActionType == ActionType.PenaltyKick &&
                            m.SubType.In(ActionSubtype.Taken, ActionSubtype.Retaken))
                .ToArray();

            LogDeletedMessageIfExists(DomainToDwhMappingKey.CreatePenaltyFoulKey(domainPenaltyId), actualTimeUtc);
            LogDeletedMessages(actualTimeUtc, penaltyRetakes);
            DeletePenaltyGoal(domainPenaltyId, actualTimeUtc, true);
            LogDeletedMessageIfExists(DomainToDwhMappingKey.CreatePenaltySaveKey(domainPenaltyId), actualTimeUtc);
            LogDeletedMessageIfExists(DomainToDwhMappingKey.CreatePenaltyFoulWonKey(domainPenaltyId), actualTimeUtc);
            LogDeletedMessageIfExists(DomainToDwhMappingKey.CreatePenaltyCommentKey(domainPenaltyId), actualTimeUtc);
        }
    }
}
