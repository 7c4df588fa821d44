/*
 * Turns penalty-shootout kicks, shootout-taker placeholders, card bookings and injuries into
 * DataContracts.ActionMessage objects and records each change through the insert, edit, update,
 * create and delete logging methods. Messages are found again through _gameActionMessages by
 * domain id, and DomainToDwhMappingKey factories build the keys for kicks, retakes, kick comments
 * and the red card linked to a second yellow. Editing a kick reconciles its retake messages
 * against the new retake count, then handles its linked save and comment. Card changes keep one
 * invariant: a second yellow has exactly one linked red card, made by cloning the yellow, which is
 * created, updated or deleted as the card type, VAR state or person changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.DataContracts;
using EventTranslator =
    QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators.EventTranslator;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Writes team, player, success, goal mouth, outcome and subtype onto the kick message,
        /// refreshes the shootout score, then hands off to the overload that logs the edit. Whether
        /// the team changed is passed on as forceUpdateSave.
        /// </summary>
        private void EditPenaltyShootout(
            DataContracts.ActionMessage kickMessage,
            int domainPenaltyShootoutId,
            DataContracts.ActionSubtype subtype,
            DateTime editTimeUtc,
            TeamId teamId,
            int? playerId,
            PenaltyOutcome? outcome,
            ShotOutcomeZone? outcomeZone,
            bool wasSaved,
            int retakesCount,
            string description)
        {
            // UpdateTeam compares against the team number still on the message before replacing
            // it, so it must run before anything else touches TeamNumber.
            bool teamChanged = UpdateTeam(kickMessage, teamId);

            kickMessage.PlayerId = playerId;
            // Only a Goal outcome counts as success; a null or any other outcome gives false.
            kickMessage.Success = outcome == PenaltyOutcome.Goal;

            AssignPenaltyOutcomeGoalMouth(kickMessage, outcomeZone);

            SetPenaltyOutcome(kickMessage, outcome);

            UpdatePenaltyShootoutScore();
            kickMessage.SubType = subtype;

            EditPenaltyShootout(
                kickMessage,
                domainPenaltyShootoutId,
                editTimeUtc,
                teamId,
                playerId,
                outcome,
                outcomeZone,
                wasSaved,
                retakesCount,
                description,
                teamChanged);
        }

        /// <summary>
        /// Logs the kick edit, then takes one of two paths. If the kick was overturned, its linked
        /// ShootoutSave and its comment are logged as deleted. Otherwise retakes, the save and the
        /// comment are brought in line with the new values.
        /// </summary>
        private void EditPenaltyShootout(
            DataContracts.ActionMessage kickMessage,
            int domainPenaltyShootoutId,
            DateTime editTimeUtc,
            TeamId teamId,
            int? playerId,
            PenaltyOutcome? outcome,
            ShotOutcomeZone? outcomeZone,
            bool wasSaved,
            int retakesCount,
            string description,
            bool forceUpdateSave)
        {
            // The edit is logged before the overturn check, so the kick itself is recorded as
            // edited on both paths.
            LogEditedMessage(kickMessage, editTimeUtc);

            if (IsActionOverturned(kickMessage.Id))
            {
                // The save and the comment are looked up by the kick's domain id or comment key.
                // The kick message stays; only these dependants are removed.
                LogDeletedLinkedMessageIfExists(
                    domainPenaltyShootoutId,
                    DataContracts.ActionType.ShootoutSave,
                    editTimeUtc);

                LogDeletedAction(
                    DomainToDwhMappingKey.CreatePenaltyShootoutKickCommentKey(domainPenaltyShootoutId),
                    editTimeUtc);
            }
            else
            {
                HandlePenaltyShootoutRetakes(
                    domainPenaltyShootoutId,
                    kickMessage,
                    outcomeZone,
                    outcome,
                    teamId,
                    playerId,
                    retakesCount,
                    editTimeUtc);

                // forceUpdateSave is true when the first overload saw the team change, so the save
                // is updated even if wasSaved is the same.
                AssignPenaltyShootoutSave(domainPenaltyShootoutId, editTimeUtc, wasSaved, forceUpdateSave);

                HandleComment(
                    description,
                    editTimeUtc,
                    kickMessage,
                    DomainToDwhMappingKey.CreatePenaltyShootoutKickCommentKey(domainPenaltyShootoutId));
            }
        }

        /// <summary>
        /// Compares nullable team numbers. For example, a null stored number against a translated 1
        /// counts as a change, while null against null does not.
        /// </summary>
        private bool UpdateTeam(DataContracts.ActionMessage message, TeamId teamId)
        {
            int? teamNumber = EventTranslator.Translate(teamId);
            bool teamIdChanged = teamNumber != message.TeamNumber;
            message.TeamNumber = teamNumber;

            return teamIdChanged;
        }

        /// <summary>
        /// Builds a new ShootoutKick with subtype None and fills it the same way as an edit. It is
        /// logged at the given position, and only then are retakeCount retakes added, the save
        /// handled without forcing, and the comment attached under the kick comment key.
        /// </summary>
        public void InsertPenaltyShootout(
            int domainPenaltyShootoutId,
            DataContracts.GameTime gameTime,
            DateTime insertedTimeUtc,
            TeamId teamId,
            int? playerId,
            PenaltyOutcome? outcome,
            ShotOutcomeZone? outcomeZone,
            bool wasSaved,
            GameActionRelativePosition position,
            int retakesCount,
            string description)
        {
            var message = Extensions.CreateMessage(
                DataContracts.ActionType.ShootoutKick,
                DataContracts.ActionSubtype.None,
                gameTime,
                insertedTimeUtc,
                teamId);

            message.PlayerId = playerId;
            message.Success = outcome == PenaltyOutcome.Goal;

            AssignPenaltyOutcomeGoalMouth(message, outcomeZone);

            SetPenaltyOutcome(message, outcome);

            UpdatePenaltyShootoutScore();

            LogInsertedMessage(
                message,
                insertedTimeUtc,
                new DomainToDwhMappingKey(domainPenaltyShootoutId),
                position.GameActionId,
                position.Order);

            // Each retake is anchored Before the kick's own mapping key, so the kick is logged
            // first.
            InsertPenaltyShootoutRetakes(domainPenaltyShootoutId, message, insertedTimeUtc, retakesCount);

            HandlePenaltyShootoutSave(domainPenaltyShootoutId, insertedTimeUtc, wasSaved, false);

            HandleComment(
                description,
                insertedTimeUtc,
                message,
                DomainToDwhMappingKey.CreatePenaltyShootoutKickCommentKey(domainPenaltyShootoutId));
        }

        /// <summary>
        /// Brings the number of Retaken messages for a kick in line with newRetakesCount. Existing
        /// retakes up to the smaller count are edited, then the shortfall is inserted or the
        /// surplus deleted. Example: with 3 existing and 1 requested, index 0 is edited and indices
        /// 1 and 2 are deleted. With 1 existing and 3 requested, index 0 is edited and 2 are
        /// inserted.
        /// </summary>
        internal void HandlePenaltyShootoutRetakes(
            int domainPenaltyShootoutId,
            DataContracts.ActionMessage penaltyShootoutKickMessage,
            ShotOutcomeZone? outcomeZone,
            PenaltyOutcome? outcome,
            TeamId teamId,
            int? playerId,
            int newRetakesCount,
            DateTime actualTimeUtc)
        {
            // Takes every message mapped to the kick's domain id and keeps only those with the
            // Retaken subtype. Their array order decides which ones are edited and which trailing
            // ones are deleted.
            var existingRetakes =
                _gameActionMessages
                    .GetAllByDomainId(domainPenaltyShootoutId)
                    .Where(p => p.SubType == DataContracts.ActionSubtype.Retaken)
                    .ToArray();

            var previousRetakesCount = existingRetakes.Length;

            // Math.Min keeps the edit loop inside the existing array and away from the entries
            // about to be deleted.
            EditPenaltyShootoutRetakes(
                existingRetakes,
                outcomeZone,
                outcome,
                teamId,
                playerId,
                actualTimeUtc,
                Math.Min(newRetakesCount, previousRetakesCount));

            if (newRetakesCount > previousRetakesCount)
            {
                InsertPenaltyShootoutRetakes(
                    domainPenaltyShootoutId,
                    penaltyShootoutKickMessage,
                    actualTimeUtc,
                    newRetakesCount - previousRetakesCount);
            }
            else if (previousRetakesCount > newRetakesCount)
            {
                DeletePenaltyShootoutRetakes(
                    existingRetakes,
                    actualTimeUtc,
                    newRetakesCount,
                    previousRetakesCount);
            }
        }

        /// <summary>
        /// insertToIndex is used as a count: the loop adds that many retakes, each numbered by
        /// InsertPenaltyShootoutRetake from the retakes already recorded.
        /// </summary>
        private void InsertPenaltyShootoutRetakes(
            int domainPenaltyId,
            DataContracts.ActionMessage penaltyShootoutKickMessage,
            DateTime actualTimeUtc,
            int insertToIndex)
        {
            for (var i = 0; i < insertToIndex; i++)
            {
                InsertPenaltyShootoutRetake(domainPenaltyId, penaltyShootoutKickMessage, actualTimeUtc);
            }
        }

        private void EditPenaltyShootoutRetakes(
            IReadOnlyList<DataContracts.ActionMessage> penaltyShootoutRetakesMessages,
            ShotOutcomeZone? outcomeZone,
            PenaltyOutcome? outcome,
            TeamId teamId,
            int? playerId,
            DateTime actualTimeUtc,
            int editToIndex)
        {
            for (var i = 0; i < editToIndex; i++)
            {
                EditPenaltyShootoutRetake(
                    penaltyShootoutRetakesMessages[i],
                    actualTimeUtc,
                    outcomeZone,
                    outcome,
                    teamId,
                    playerId);
            }
        }

        /// <summary>
        /// Deletes the half-open range [deleteFromIndex, deleteToIndex), so the first
        /// deleteFromIndex retakes survive.
        /// </summary>
        private void DeletePenaltyShootoutRetakes(
            IReadOnlyList<DataContracts.ActionMessage> penaltyShootoutRetakesMessages,
            DateTime actualTimeUtc,
            int deleteFromIndex,
            int deleteToIndex)
        {
            for (var i = deleteFromIndex; i < deleteToIndex; i++)
            {
                LogDeletedMessages(actualTimeUtc, penaltyShootoutRetakesMessages[i]);
            }
        }

        /// <summary>
        /// Clones the kick and turns the clone into a Retaken message that is never a success. It
        /// is logged under a numbered retake key and placed Before the kick.
        /// </summary>
        private void InsertPenaltyShootoutRetake(
            int domainPenaltyShootoutKickId,
            DataContracts.ActionMessage penaltyShootoutKickMessage,
            DateTime actualTimeUtc)
        {
            var retake = penaltyShootoutKickMessage.Clone();

            // Zeroing Id and MessageId stops the clone from carrying the kick's identity into the
            // insert.
            retake.Id = 0;
            retake.MessageId = 0;
            retake.SubType = DataContracts.ActionSubtype.Retaken;
            retake.Success = false;
            retake.IsSystemEdit = false;

            // The retake number is the current count of ShootoutKick messages with the Retaken
            // subtype under this kick, plus one. For example, with two already recorded, the new
            // key gets index 3.
            var retakesCount = _gameActionMessages
                .GetAllByDomainId(domainPenaltyShootoutKickId)
                .Count(m => m.ActionType == DataContracts.ActionType.ShootoutKick
                            && m.SubType == DataContracts.ActionSubtype.Retaken);

            LogInsertedMessage(
                retake,
                actualTimeUtc,
                DomainToDwhMappingKey.CreatePenaltyShootoutKickRetakeKey(domainPenaltyShootoutKickId,
                    retakesCount + 1),
                new DomainToDwhMappingKey(domainPenaltyShootoutKickId),
                RelativeOrder.Before);
        }

        /// <summary>
        /// Copies the kick's current team, player, goal mouth and outcome onto an existing retake
        /// and logs the edit. Success is forced to false whatever the outcome.
        /// </summary>
        private void EditPenaltyShootoutRetake(
            DataContracts.ActionMessage penaltyShootoutRetakeMessage,
            DateTime actualTimeUtc,
            ShotOutcomeZone? outcomeZone,
            PenaltyOutcome? outcome,
            TeamId teamId,
            int? playerId)
        {
            penaltyShootoutRetakeMessage.TeamNumber = EventTranslator.Translate(teamId);
            penaltyShootoutRetakeMessage.PlayerId = playerId;
            penaltyShootoutRetakeMessage.Success = false;

            AssignPenaltyOutcomeGoalMouth(penaltyShootoutRetakeMessage, outcomeZone);

            SetPenaltyOutcome(penaltyShootoutRetakeMessage, outcome);

            LogEditedMessage(penaltyShootoutRetakeMessage, actualTimeUtc);
        }

        /// <summary>
        /// Registers an empty action under the shootout-takers key for this game action id.
        /// RemoveShootoutTakerAction removes it with the same key.
        /// </summary>
        internal void AddShootoutTakerAction(int gameActionId)
        {
            AddEmptyAction(DomainToDwhMappingKey.CreatePsoTakersKey(gameActionId));
        }

        internal void RemoveShootoutTakerAction(int gameActionId)
        {
            RemoveEmptyAction(DomainToDwhMappingKey.CreatePsoTakersKey(gameActionId));
        }

        /// <summary>
        /// Awards a card logged as a newly created message keyed by the booking id.
        /// </summary>
        public void AwardCard(
            int domainBookingId,
            CardType cardType,
            DataContracts.GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId teamId)
        {
            AwardCard(
                domainBookingId,
                cardType,
                gameTime,
                actualTimeUtc,
                teamId,
                m => LogCreatedMessage(m, domainBookingId));
        }

        /// <summary>
        /// Awards a card and logs it positioned Before the action with effectedActionDomainId.
        /// </summary>
        public void AwardCardCausingAction(
            int domainBookingId,
            CardType cardType,
            DataContracts.GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId teamId,
            int effectedActionDomainId)
        {
            AwardCard(domainBookingId, cardType, gameTime, actualTimeUtc, teamId, m =>
                LogCreatedAfterOrBeforeMessage(m,
                    new DomainToDwhMappingKey(domainBookingId),
                    effectedActionDomainId,
                    RelativeOrder.Before));
        }

        /// <summary>
        /// Builds the card message, sets the default possible flag and the SecondYellow qualifier,
        /// then logs it through the caller's callback. For a second yellow, a linked red is also
        /// created under the linked-red key.
        /// </summary>
        private void AwardCard(
            int domainBookingId,
            CardType cardType,
            DataContracts.GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId teamId,
            Action<DataContracts.ActionMessage> logMessageAction)
        {
            var message = Extensions.CreateMessage(
                EventTranslator.Translate(cardType),
                gameTime,
                actualTimeUtc,
                teamId);

            SetDefaultPossibleFlag(message);

            ReassignCardActionQualifiers(message, cardType);

            // The red is cloned after the card is logged, so it copies the card's state at that
            // point, including its Id as ParentMessageId.
            logMessageAction(message);

            if (cardType == CardType.SecondYellow)
            {
                var key = DomainToDwhMappingKey.CreateLinkedRedOfSecondYellow(domainBookingId);
                LogCreatedLinkedMessage(CreateRedCardFromSecondYellow(message), key);
            }
        }

        /// <summary>
        /// Changes a booking's card type and keeps the linked red in step. Changing to a second
        /// yellow from another type creates the red, and changing away from a second yellow deletes
        /// it. Staying a second yellow, or staying any other type, leaves the links alone.
        /// </summary>
        public void AssignCardType(int domainBookingId, DateTime eventTimeUtc, CardType cardType)
        {
            var cardMessage = GetActionMessage(domainBookingId);
            // Captured before ActionType and qualifiers are rewritten; read afterwards, it would
            // always match the new type.
            var wasSecondYellow = cardMessage.IsSecondYellow();

            cardMessage.ActionType = EventTranslator.Translate(cardType);

            ReassignCardActionQualifiers(cardMessage, cardType);

            LogUpdatedMessage(cardMessage, eventTimeUtc);

            if (cardType == CardType.SecondYellow && !wasSecondYellow)
            {
                var key = DomainToDwhMappingKey.CreateLinkedRedOfSecondYellow(domainBookingId);
                LogCreatedLinkedMessage(CreateRedCardFromSecondYellow(cardMessage), key);
            }
            else if (cardType != CardType.SecondYellow && wasSecondYellow)
            {
                LogDeletedMessage(
                    _gameActionMessages.GetLinkedMessageByParentActionId(
                        new DomainToDwhMappingKey(domainBookingId),
                        DataContracts.ActionType.CardRed),
                    eventTimeUtc);
            }
        }

        /// <summary>
        /// Sets the player or official on the card and, for a second yellow, on its linked red too.
        /// AddPersonToCard does nothing if no red is found.
        /// </summary>
        public void AllocateCardToTeamMember(int domainBookingId, DateTime eventTimeUtc, int teamMemberId)
        {
            var cardMessage = GetActionMessage(domainBookingId);
            AddPersonToCard(cardMessage, teamMemberId);
            LogUpdatedMessage(cardMessage, eventTimeUtc);

            if (cardMessage.IsSecondYellow())
            {
                var redCardMessage =
                    _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(domainBookingId),
                        DataContracts.ActionType.CardRed);

                AddPersonToCard(redCardMessage, teamMemberId);
                LogUpdatedMessage(redCardMessage, eventTimeUtc);
            }
        }

        /// <summary>
        /// Keeps PlayerId and the TeamOfficial qualifier from ever being set together. A null
        /// member clears both. A member known as team staff becomes the TeamOfficial qualifier
        /// value with PlayerId null. Anyone else becomes PlayerId, with the qualifier removed. A
        /// null message is ignored.
        /// </summary>
        private void AddPersonToCard(DataContracts.ActionMessage cardMessage, int? teamMemberId)
        {
            if (cardMessage == null)
            {
                return;
            }

            if (teamMemberId == null)
            {
                cardMessage.PlayerId = null;
                cardMessage.RemoveQualifier(DataContracts.ActionQualifierName.TeamOfficial);
            }
            else if (_gameSetupAggregator.IsTeamStaff(FixtureId, teamMemberId.Value))
            {
                cardMessage.AddOrChangeQualifierValue(
                    DataContracts.ActionQualifierName.TeamOfficial,
                    teamMemberId.ToString());

                cardMessage.PlayerId = null;
            }
            else
            {
                cardMessage.RemoveQualifier(DataContracts.ActionQualifierName.TeamOfficial);
                cardMessage.PlayerId = teamMemberId;
            }
        }

        /// <summary>
        /// Only the subtype of the card itself changes; a linked red keeps its own subtype.
        /// </summary>
        public void AssignBookingReason(int domainBookingId, DateTime eventTimeUtc, BookingReason reason)
        {
            var cardMessage = GetActionMessage(domainBookingId);
            cardMessage.SubType = EventTranslator.Translate(reason);
            LogUpdatedMessage(cardMessage, eventTimeUtc);
        }

        /// <summary>
        /// Sets the Var qualifier to "complete" whenever any VAR outcome is given and removes it
        /// when none is, then runs the shared booking edit with the derived subtype.
        /// </summary>
        private void EditBooking(
            int domainBookingId,
            CardType cardType,
            BookingReason? reason,
            TimeSpan phaseTime,
            DateTime editTimeUtc,
            TeamId teamId,
            int? teamMemberId,
            VarOutcome? varOutcome)
        {
            var cardMessage = GetActionMessage(domainBookingId);

            // ActionOverturned maps straight to VarOverturned. Any other outcome uses
            // the booking reason.
            var subtype = varOutcome == VarOutcome.ActionOverturned
                ? DataContracts.ActionSubtype.VarOverturned
                : EventTranslator.Translate(reason);

            if (varOutcome != null)
            {
                cardMessage.AddOrChangeQualifierValue(
                    DataContracts.ActionQualifierName.Var,
                    "complete");
            }
            else
            {
                cardMessage.RemoveQualifier(DataContracts.ActionQualifierName.Var);
            }

            EditBooking(
                cardMessage,
                domainBookingId,
                editTimeUtc,
                cardType,
                subtype,
                phaseTime,
                teamId,
                teamMemberId);
        }

        /// <summary>
        /// Edits a booking without VAR input, so any existing Var qualifier is left as it is.
        /// </summary>
        public void EditBooking(
            int domainId,
            CardType cardType,
            BookingReason? reason,
            TimeSpan phaseTime,
            DateTime editTimeUtc,
            TeamId teamId,
            int? teamMemberId)
        {
            var cardMessage = GetActionMessage(domainId);
            EditBooking(cardMessage, domainId, editTimeUtc, cardType, reason, phaseTime, teamId, teamMemberId);
        }

        /// <summary>
        /// Translates the booking reason into a subtype and forwards it to the shared edit.
        /// </summary>
        private void EditBooking(
            DataContracts.ActionMessage cardMessage,
            int domainId,
            DateTime editTimeUtc,
            CardType cardType,
            BookingReason? reason,
            TimeSpan phaseTime,
            TeamId teamId,
            int? teamMemberId)
        {
            EditBooking(
                cardMessage,
                domainId,
                editTimeUtc,
                cardType,
                EventTranslator.Translate(reason),
                phaseTime,
                teamId,
                teamMemberId);
        }

        /// <summary>
        /// Rewrites type, SecondYellow qualifier, person, subtype, team and clock on the card and
        /// logs the edit. It then creates, deletes or updates the linked red depending on the new
        /// type and the overturn state.
        /// </summary>
        private void EditBooking(
            DataContracts.ActionMessage cardMessage,
            int domainId,
            DateTime editTimeUtc,
            CardType cardType,
            DataContracts.ActionSubtype subtype,
            TimeSpan phaseTime,
            TeamId teamId,
            int? teamMemberId)
        {
            // Read once at the start and used both for the subtype and for the red-card decision
            // below.
            var isActionOverturned = IsActionOverturned(cardMessage.Id);
            cardMessage.ActionType = EventTranslator.Translate(cardType);

            ReassignCardActionQualifiers(cardMessage, cardType);

            AddPersonToCard(cardMessage, teamMemberId);

            // An overturned booking always gets VarOverturned, overriding the subtype passed in.
            cardMessage.SubType = isActionOverturned
                ? DataContracts.ActionSubtype.VarOverturned
                : subtype;
            cardMessage.TeamNumber = EventTranslator.Translate(teamId);
            cardMessage.Clock = phaseTime.ToDwhGameTime();

            LogEditedMessage(cardMessage, editTimeUtc);

            // Finds the red card linked to this booking, if any; null means none exists.
            var redCardMessage =
                _gameActionMessages.GetLinkedMessageByParentActionId(
                    new DomainToDwhMappingKey(domainId),
                    DataContracts.ActionType.CardRed);

            // Decision table: a second yellow with no red that is not overturned gets a red. A red
            // on a booking that is no longer a second yellow, or that is overturned, is deleted. A
            // second yellow with an existing red that is not overturned has the red's team, clock
            // and person synced. A non-second-yellow with no red changes nothing.
            if (cardType == CardType.SecondYellow && redCardMessage == null && !isActionOverturned)
            {
                LogCreatedLinkedMessage(CreateRedCardFromSecondYellow(cardMessage));
            }
            else if ((cardType != CardType.SecondYellow && redCardMessage != null) ||
                     isActionOverturned && redCardMessage != null)
            {
                LogDeletedMessage(redCardMessage, editTimeUtc);
            }
            else if (cardType == CardType.SecondYellow && redCardMessage != null)
            {
                redCardMessage.TeamNumber = EventTranslator.Translate(teamId);
                redCardMessage.Clock = phaseTime.ToDwhGameTime();
                AddPersonToCard(redCardMessage, teamMemberId);
                LogEditedMessage(redCardMessage, editTimeUtc);
            }
        }

        /// <summary>
        /// The SecondYellow qualifier exists exactly when the card type is SecondYellow, so
        /// changing the type away from it also removes the qualifier.
        /// </summary>
        private static void ReassignCardActionQualifiers(DataContracts.ActionMessage action, CardType cardType)
        {
            if (cardType == CardType.SecondYellow)
            {
                action.AddQualifier(DataContracts.ActionQualifierName.SecondYellow);
            }
            else
            {
                action.RemoveQualifier(DataContracts.ActionQualifierName.SecondYellow);
            }
        }

        /// <summary>
        /// Clones the yellow into a new red card with subtype SecondYellow, linked by
        /// ParentMessageId to the yellow's Id. Ids and edit or delete timestamps are reset so it
        /// stands as a fresh message.
        /// </summary>
        private static DataContracts.ActionMessage CreateRedCardFromSecondYellow(
            DataContracts.ActionMessage yellowCardMessage)
        {
            var redCard = yellowCardMessage.Clone();

            redCard.Id = 0;
            redCard.MessageId = 0;
            redCard.ActionType = DataContracts.ActionType.CardRed;
            redCard.SubType = DataContracts.ActionSubtype.SecondYellow;
            // Clearing drops every copied qualifier, including SecondYellow and Var, so only
            // TeamOfficial is restored below.
            redCard.Qualifiers.Clear();
            redCard.ParentMessageId = yellowCardMessage.Id;
            redCard.EditedUtc = null;
            redCard.DeletedUtc = null;
            redCard.PlayerId = yellowCardMessage.PlayerId;

            if (yellowCardMessage.TryGetQualifier(
                DataContracts.ActionQualifierName.TeamOfficial,
                out var qualifier))
            {
                redCard.AddOrChangeQualifierValue(qualifier.Name, qualifier.Value);
            }

            return redCard;
        }

        /// <summary>
        /// Inserts a booking at a given position with qualifiers, person and subtype set before
        /// logging. A second yellow then gets a cloned red created as a linked message.
        /// </summary>
        public void InsertBooking(
            int domainBookingId,
            CardType cardType,
            BookingReason? reason,
            DataContracts.GameTime gameTime,
            DateTime insertTimeUtc,
            TeamId teamId,
            int? teamMemberId,
            GameActionRelativePosition position)
        {
            var message = Extensions.CreateMessage(
                EventTranslator.Translate(cardType),
                gameTime,
                insertTimeUtc,
                teamId);

            ReassignCardActionQualifiers(message, cardType);

            AddPersonToCard(message, teamMemberId);

            message.SubType = EventTranslator.Translate(reason);

            LogInsertedMessage(
                message,
                insertTimeUtc,
                new DomainToDwhMappingKey(domainBookingId),
                position.GameActionId,
                position.Order);

            if (cardType != CardType.SecondYellow)
            {
                return;
            }

            var redCardMessage = CreateRedCardFromSecondYellow(message);

            // Add linked message for second yellow to reproduce original dataStream extension behavior
            LogCreatedLinkedMessage(redCardMessage);
        }

        /// <summary>
        /// Logs an Injury action with the Sustained subtype, keyed by the domain action id.
        /// </summary>
        public void RecordInjury(
            int domainActionId,
            DateTime actualTimeUtc,
            DataContracts.GameTime gameTime,
            TeamId teamId)
        {
            var message = Extensions.CreateMessage(
                DataContracts.ActionType.Injury,
                DataContracts.ActionSubtype.Sustained,
                gameTime,
                actualTimeUtc,
                teamId);

            LogCreatedMessage(message, domainActionId);
        }
    }
}
