/*
 * Turns match-phase events (period start and end, confirmation, match start, abandonment, finish,
 * injury time and clock changes) into data-warehouse action messages, logging each as a create,
 * update, edit, insert or delete. Messages tied to a domain action are stored under a
 * DomainToDwhMappingKey, so later edit and delete calls can find them by the same domain id.
 * EndPhase records _lastPhaseEndGameTime and _lastPhaseEndDomainActionId. ConfirmPhase, FinishGame
 * and the abandon handlers read that stored end time, EditPhaseEnd updates it, and DeletePeriodEnd
 * clears it. State and _isGameInterrupted are set here as the match moves between in-progress,
 * break, finished and abandoned.
 */
using System;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataWarehouse;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        #region Public members
        /// <summary>
        /// Emits Period Start, PeriodStatus Started, a kick-off unless the period is a shootout, an
        /// optional clock message and Status InProgress, in that order. It also clears the
        /// interruption flag.
        /// </summary>
        public void StartPhase(DateTime utcEventTime, int domainActionId, GameTime gameTime, bool? isClockRunning)
        {
            _isGameInterrupted = false;
            State = GameStateDto.InProgress;
            var mappingKey = new DomainToDwhMappingKey(domainActionId);

            // The period message is stored under the plain domain id key, which is the key
            // DeletePeriodStart uses to find and delete it.
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Period, ActionSubtype.Start, gameTime, utcEventTime, null), mappingKey);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.PeriodStatus, ActionSubtype.Started, gameTime, utcEventTime, TeamId.None));
            // The kick-off gets its own key derived from the same domain id, so DeletePeriodStart
            // can remove it separately and tolerate its absence.
            LogCurrentPhaseStartKickOffIfNotShootout(domainActionId, gameTime, utcEventTime);

            // A null flag means the clock state was not reported, so no Clock message is written.
            // True logs Start and false logs Stop.
            if (isClockRunning != null)
            {
                var actionSubtype = (isClockRunning.Value ? ActionSubtype.Start : ActionSubtype.Stop);
                LogCreatedMessage(Extensions.CreateMessage(ActionType.Clock, actionSubtype, gameTime, utcEventTime, TeamId.None));
            }

            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.InProgress, gameTime, utcEventTime, TeamId.None));
        }

        /// <summary>
        /// Reads the current period for this fixture from the phase aggregator. Penalty shootouts
        /// get no kick-off. Other periods get one for the period's KickOffTeam at pitch location
        /// (50, 50).
        /// </summary>
        private void LogCurrentPhaseStartKickOffIfNotShootout(int domainId, GameTime gameTime, DateTime eventTimeUtc)
        {
            var currentPeriod = _phaseAggregator.GetCurrentPeriod(FixtureId);
            if (currentPeriod.IsPenaltyShootout)
                return;

            var kickOffActionMessage = Extensions.CreateMessage(ActionType.KickOff, ActionSubtype.None, gameTime, eventTimeUtc, currentPeriod.KickOffTeam);
            kickOffActionMessage.SetPitchLocation(new Location(50, 50));
            LogCreatedMessage(kickOffActionMessage, DomainToDwhMappingKey.CreateKickOffKey(domainId));
        }

        /// <summary>
        /// Undoes a period start. It removes any injury time for the current period, and for the
        /// game's first period it also removes the Game Start message. It then deletes the period
        /// and kick-off messages and logs Clock Stop, PeriodStatus Pending, and Status Shootout or
        /// PreGame. These new messages take their timing from the deleted period message rather
        /// than from a game time argument.
        /// </summary>
        public void DeletePeriodStart(DateTime utcDeleteTime, int domainActionId)
        {
            var currentPeriod = _phaseAggregator.GetCurrentPeriod(FixtureId);

            // The domain period type is translated to the warehouse PeriodType because injury-time
            // messages are looked up by warehouse type and number.
            DeletePotentialInjuryTime(utcDeleteTime, EventTranslator.Translate(currentPeriod.Id.Type), currentPeriod.Id.Number);

            if (currentPeriod.IsGameStart)
            {
                // This is the same key StartMatch builds (domain id plus Start subtype), so the
                // Game Start is found only when StartMatch received this same domainActionId.
                var domainToDwhMappingKeyToLook = new DomainToDwhMappingKey(domainActionId, ActionSubtype.Start);
                var periodStartActionToDelete = GetActionMessage(domainToDwhMappingKeyToLook);

                LogDeletedMessage(periodStartActionToDelete, utcDeleteTime);
            }

            var periodMappingKey = new DomainToDwhMappingKey(domainActionId);
            var periodActionToDelete = GetActionMessage(periodMappingKey);

            LogDeletedMessage(periodActionToDelete, utcDeleteTime);
            // The kick-off may be missing (shootout periods never log one), hence the IfExists
            // variant.
            LogDeletedMessageIfExists(DomainToDwhMappingKey.CreateKickOffKey(domainActionId), utcDeleteTime);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Clock, ActionSubtype.Stop, periodActionToDelete, utcDeleteTime, TeamId.None));
            LogCreatedMessage(Extensions.CreateMessage(ActionType.PeriodStatus, ActionSubtype.Pending, periodActionToDelete, utcDeleteTime, TeamId.None));
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, currentPeriod.IsPenaltyShootout ? ActionSubtype.Shootout : ActionSubtype.PreGame, periodActionToDelete, utcDeleteTime, TeamId.None));
        }

        /// <summary>
        /// Puts the match into a period break and remembers this end's game time and domain id.
        /// Later calls read them: FinishGame, ConfirmPhase and the abandon handlers use the time,
        /// and EditPhaseEnd compares the id. Unlike StartPhase, any clock message is logged before
        /// the Period End.
        /// </summary>
        public void EndPhase(DateTime utcEventTime, int domainActionId, GameTime gameTime, bool? isClockRunning)
        {
            _isGameInterrupted = false;
            State = GameStateDto.PeriodBreak;

            _lastPhaseEndGameTime = gameTime;
            _lastPhaseEndDomainActionId = domainActionId;

            if (isClockRunning != null)
            {
                var actionSubtype = (isClockRunning.Value ? ActionSubtype.Start : ActionSubtype.Stop);
                LogCreatedMessage(Extensions.CreateMessage(ActionType.Clock, actionSubtype, gameTime, utcEventTime, TeamId.None));
            }
            var mappingKey = new DomainToDwhMappingKey(domainActionId);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Period, ActionSubtype.End, gameTime, utcEventTime, TeamId.None), mappingKey);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.PeriodStatus, ActionSubtype.Ended, gameTime, utcEventTime, TeamId.None));
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.PeriodBreak, gameTime, utcEventTime, TeamId.None));
        }

        /// <summary>
        /// Moves a logged Period End to a new clock time. The stored end time is rewritten only
        /// when this is the most recent end. It keeps that end's phase number and type and swaps
        /// the time, e.g. phase 1 at 45:00 edited to 47:30 becomes GameTime(1, type, 47:30).
        /// </summary>
        public void EditPhaseEnd(int domainActionId, TimeSpan gameTime, DateTime editTimeUtc)
        {
            if (_lastPhaseEndDomainActionId == domainActionId)
                _lastPhaseEndGameTime = new GameTime(_lastPhaseEndGameTime.Phase.Number, _lastPhaseEndGameTime.Phase.Type, gameTime);
            
            var domainToDwhKeyMappingToFind = new DomainToDwhMappingKey(domainActionId);
            var actionMessage = GetActionMessage(domainToDwhKeyMappingToFind);
            actionMessage.Clock = gameTime.ToDwhGameTime();
            LogEditedMessage(actionMessage, editTimeUtc);
        }
     
        /// <summary>
        /// Reopens a period by deleting its Period End. First it drops the hidden confirmation
        /// entry that ConfirmPhase stored for the same period type and number. That entry is
        /// removed from the collection directly, without a logged delete. The method then clears
        /// the last-end state and logs PeriodStatus Started, Clock Start and Status InProgress.
        /// </summary>
        public void DeletePeriodEnd(DateTime utcDeleteTime, int domainActionId) {
            var domainToDwhMappingKeyToLook = new DomainToDwhMappingKey(domainActionId);
            var periodToDelete = GetActionMessage(domainToDwhMappingKeyToLook);
            var confirmPeriodKey = DomainToDwhMappingKey.GetPeriodConfirmKey(periodToDelete.PeriodType, periodToDelete.Period);
            // FirstOrDefault yields null when the period was never confirmed, and the removal is
            // then skipped.
            var confirmPeriodMappingKey = _gameActionMessages.GetDomainIdMappings(confirmPeriodKey).FirstOrDefault();
            if (confirmPeriodMappingKey != null)
            {
                var confirmPeriodAction = GetActionMessage(confirmPeriodMappingKey);
                if (confirmPeriodAction != null)
                    _gameActionMessages.Remove(confirmPeriodAction.Id);
            }
            _lastPhaseEndGameTime = null;
            _lastPhaseEndDomainActionId = null;
            LogDeletedMessage(periodToDelete, utcDeleteTime);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.PeriodStatus, ActionSubtype.Started, periodToDelete, utcDeleteTime, TeamId.None));
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Clock, ActionSubtype.Start, periodToDelete, utcDeleteTime, TeamId.None));
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.InProgress, periodToDelete, utcDeleteTime, TeamId.None));
        }

        /// <summary>
        /// Confirms the latest Period End message, found by type and subtype rather than by domain
        /// id, and logs PeriodStatus Confirmed. It requires _lastPhaseEndGameTime to be set by
        /// EndPhase, because the phase type and number for the confirmation key come from it.
        /// </summary>
        public void ConfirmPhase(DateTime utcEventTime, int domainActionId, GameTime gameTime)
        {
            var messageToUpdate = _gameActionMessages.GetLastAction(ActionType.Period, ActionSubtype.End);
            messageToUpdate.AddQualifier(ActionQualifierName.Confirmed);
            LogUpdatedMessage(messageToUpdate, utcEventTime);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.PeriodStatus, ActionSubtype.Confirmed, gameTime, utcEventTime, TeamId.None));
            var phaseConfirmKey =
                DomainToDwhMappingKey.CreatePeriodConfirm(
                    domainActionId,
                    _lastPhaseEndGameTime.Phase.Type,
                    _lastPhaseEndGameTime.Phase.Number);
            // The ActionType.None message is added to the collection without logging. It exists
            // only so DeletePeriodEnd can find the confirmation through GetPeriodConfirmKey.
            _gameActionMessages.Add(Extensions.CreateMessage(ActionType.None, ActionSubtype.None, gameTime, utcEventTime, TeamId.None), phaseConfirmKey);
        }

        /// <summary>
        /// Records the match start time and logs Game Start at GameTime.GameStart. It is keyed with
        /// the Start subtype so DeletePeriodStart can find it.
        /// </summary>
        public void StartMatch(DateTime utcEventTime, int domainActionId)
        {
            State = GameStateDto.InProgress;
            _gameStartTimeUtc = utcEventTime;

            GameTime gameTime = GameTime.GameStart;
            var periodMappingKey = new DomainToDwhMappingKey(domainActionId, ActionSubtype.Start);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Game, ActionSubtype.Start, gameTime, utcEventTime), periodMappingKey);
        }

        /// <summary>
        /// State and end time are set for every abandon type. Only EarlyEnd and Abandon log
        /// messages; any other value changes the state silently.
        /// </summary>
        public void AbandonMatch(int domainActionId, GameAbandonType type, string reason, DateTime utcEventTime, GameTime gameTime)
        {
            State = GameStateDto.Abandoned;
            _gameEndTimeUtc = utcEventTime;

            if (type == GameAbandonType.EarlyEnd)
            {
                HandleEarlyEndGame(domainActionId, reason, utcEventTime, gameTime);
            }
            else if (type == GameAbandonType.Abandon)
            {
                HandleAbandonGame(domainActionId, reason, utcEventTime, gameTime);
            }
        }

        /// <summary>
        /// Logs a confirmed Game Abandon carrying the reason, then publishes the summary, then logs
        /// Status Abandoned. The final status uses the last phase end time, not the supplied
        /// gameTime.
        /// </summary>
        private void HandleAbandonGame(int domainActionId, string reason, DateTime utcEventTime, GameTime gameTime)
        {
            var gameActionMessage = Extensions.CreateMessage(ActionType.Game, ActionSubtype.Abandon, gameTime, utcEventTime, TeamId.None);
            gameActionMessage.AddQualifier(ActionQualifierName.Confirmed);
            gameActionMessage.Value = reason;

            var periodMappingKey = new DomainToDwhMappingKey(domainActionId, ActionSubtype.Abandon);
            LogCreatedMessage(gameActionMessage, periodMappingKey);

            PublishSummaryMessage();

            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.Abandoned, _lastPhaseEndGameTime, utcEventTime, TeamId.None));
        }

        /// <summary>
        /// Status Finished is logged before the Game End, and Status Complete after the summary.
        /// The Game End carries the Confirmed and EndEarly qualifiers and is keyed with the
        /// EarlyEnd subtype.
        /// </summary>
        private void HandleEarlyEndGame(int domainActionId, string reason, DateTime utcEventTime, GameTime gameTime)
        {
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.Finished, _lastPhaseEndGameTime, utcEventTime, TeamId.None));

            var gameEndActionMessage = Extensions.CreateMessage(ActionType.Game, ActionSubtype.End, gameTime, utcEventTime, TeamId.None);
            gameEndActionMessage.AddQualifier(ActionQualifierName.Confirmed);
            gameEndActionMessage.AddQualifier(ActionQualifierName.EndEarly);
            gameEndActionMessage.Value = reason;

            var earlyEndMappingKey = new DomainToDwhMappingKey(domainActionId, ActionSubtype.EarlyEnd);
            LogCreatedMessage(gameEndActionMessage, earlyEndMappingKey);

            PublishSummaryMessage();

            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.Complete, _lastPhaseEndGameTime, utcEventTime, TeamId.None));
        }

        /// <summary>
        /// Keeps one provisional injury-time message per phase in line with the latest estimate. It
        /// creates one, deletes it, or edits its value and clock.
        /// </summary>
        public void ChangePotentialInjuryTime(DateTime actualTimeUtc, GameTime gameTime, TimeSpan injuryTime)
        {
            ActionMessage injuryTimeActionMessage = _gameActionMessages
                .GetLastAction(ActionType.InjuryTime, gameTime.Phase.Type, gameTime.Phase.Number);

            if (injuryTimeActionMessage == null)
            {
                // The check uses the Minutes component, so 00:00:30 counts as zero and creates
                // nothing. The stored Value is TotalMinutes in invariant culture, e.g. 2:30
                // becomes "2.5".
                if (injuryTime.Minutes == 0) 
                    return;

                injuryTimeActionMessage = Extensions.CreateMessage(ActionType.InjuryTime, gameTime, actualTimeUtc, TeamId.None);
                injuryTimeActionMessage.Value = injuryTime.TotalMinutes.ToString(CultureInfo.InvariantCulture);
                // Only messages created here get the default possible flag; this message has no
                // mapping key, so AddInjuryTime finds it later by type and phase.
                SetDefaultPossibleFlag(injuryTimeActionMessage);
                LogCreatedMessage(injuryTimeActionMessage);
                return;
            }
            
            if(injuryTime.Minutes == 0)
            {
                LogDeletedMessage(injuryTimeActionMessage, actualTimeUtc);
                return;
            }

            injuryTimeActionMessage.Value = injuryTime.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            injuryTimeActionMessage.Clock = gameTime.Time;
            LogEditedMessage(injuryTimeActionMessage, actualTimeUtc);
        }

        /// <summary>
        /// Confirms announced injury time for the phase and maps the domain id to that message, so
        /// EditInjuryTime can locate it. A message created here gets no possible flag and is not
        /// confirmed.
        /// </summary>
        public void AddInjuryTime(int domainActionId, DateTime actualTimeUtc, GameTime gameTime, TimeSpan injuryTime)
        {
            var injuryTimeActionMessage = _gameActionMessages
                .GetLastAction(ActionType.InjuryTime, gameTime.Phase.Type, gameTime.Phase.Number);
            var mappingKey = new DomainToDwhMappingKey(domainActionId);
            if (injuryTimeActionMessage == null)
            {
                injuryTimeActionMessage = Extensions.CreateMessage(ActionType.InjuryTime, gameTime, actualTimeUtc, TeamId.None);
                injuryTimeActionMessage.Value =
                    injuryTime
                        .TotalMinutes
                        .ToString(CultureInfo.InvariantCulture);
                LogCreatedMessage(injuryTimeActionMessage, mappingKey);
                return;
            }

            ActionMessage lastMasterAction = _gameActionMessages.GetLastMasterAction();
            // An existing provisional message is moved to sit right after the last master action.
            // MoveAfter returns the moved messages and the first one is used.
            if (lastMasterAction?.Id != injuryTimeActionMessage.Id)
            {
                injuryTimeActionMessage = _gameActionMessages.MoveAfter(lastMasterAction?.Id, injuryTimeActionMessage.Id).First();
            }

            injuryTimeActionMessage.Value =
                injuryTime
                    .TotalMinutes
                    .ToString(CultureInfo.InvariantCulture);
            injuryTimeActionMessage.Clock = gameTime.Time;
            injuryTimeActionMessage.Confirm();
            _gameActionMessages.AddOrUpdateActionMapping(injuryTimeActionMessage, mappingKey);
            LogUpdatedMessage(injuryTimeActionMessage, actualTimeUtc);
        }

        /// <summary>
        /// Looks the message up by the domain id mapped in AddInjuryTime or InsertInjuryTime, and
        /// rewrites its value and clock.
        /// </summary>
        public void EditInjuryTime(
            int domainActionId,
            DateTime utcEventTime,
            TimeSpan phaseTime,
            TimeSpan injuryTime)
        {
            var actionMessageToEdit = GetActionMessage(domainActionId);
            actionMessageToEdit.Value = injuryTime.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            actionMessageToEdit.Clock = phaseTime.ToDwhGameTime();
            LogEditedMessage(actionMessageToEdit, utcEventTime);
        }

        /// <summary>
        /// Like AddInjuryTime, but the message is placed at an explicit position relative to
        /// position.GameActionId and position.Order.
        /// </summary>
        public void InsertInjuryTime(
            int domainActionId,
            GameTime gameTime,
            DateTime insertedTimeUtc,
            GameActionRelativePosition position,
            TimeSpan injuryTime)
        {
            ActionMessage actionMessage = _gameActionMessages
                .GetLastAction(ActionType.InjuryTime, gameTime.Phase.Type, gameTime.Phase.Number);
            var mappingKey = new DomainToDwhMappingKey(domainActionId);

            if (actionMessage == null)
            {
                actionMessage = Extensions.CreateMessage(ActionType.InjuryTime, gameTime, insertedTimeUtc, TeamId.None);
                actionMessage.Value = injuryTime.TotalMinutes.ToString(CultureInfo.InvariantCulture);
                LogInsertedMessage(actionMessage, insertedTimeUtc, mappingKey, position.GameActionId, position.Order);
                return;
            }

            int? targetIdToMoveAfter = GetTargetIdToMoveAfter(position.GameActionId, position.Order);

            ActionMessage[] actionMessages = _gameActionMessages.MoveAfter(targetIdToMoveAfter, actionMessage.Id);
            // If MoveAfter returns nothing, the message found earlier is still updated in place.
            if (actionMessages.Length > 0) actionMessage = actionMessages.First();

            actionMessage.Value = injuryTime.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            actionMessage.Clock = gameTime.Time;
            actionMessage.Confirm();
            _gameActionMessages.AddOrUpdateActionMapping(actionMessage, mappingKey);
            // This path logs an edit, while AddInjuryTime logs an update for the same kind of
            // change.
            LogEditedMessage(actionMessage, insertedTimeUtc);
        }

        /// <summary>
        /// Deletes only the latest injury-time message of the given period and does nothing when
        /// there is none.
        /// </summary>
        private void DeletePotentialInjuryTime(DateTime deleteTimeUtc, PeriodType periodType, int periodNumber)
        {
            ActionMessage actionMessage = _gameActionMessages.GetLastAction(ActionType.InjuryTime, periodType, periodNumber);
            if (actionMessage != null)
            {
                LogDeletedMessage(actionMessage, deleteTimeUtc);
            }
        }

        /// <summary>
        /// The message sits at the old time in the current phase, and its Value is the signed
        /// change in whole seconds, truncated. For example, 44:50 to 45:20 gives "30" and the
        /// reverse gives "-30".
        /// </summary>
        public void AdjustClock(DateTime utcEventTime, TimeSpan oldTime, TimeSpan newTime)
        {
            GameTime gameTime = new GameTime(GetCurrentPhase(), oldTime);
            ActionMessage message = Extensions.CreateMessage(ActionType.Clock, ActionSubtype.Adjustment, gameTime,
                utcEventTime, TeamId.None);
            message.Value = ((int)(newTime - oldTime).TotalSeconds).ToString();
            LogCreatedMessage(message);
        }

        /// <summary>
        /// Clock messages carry no mapping key, so no method here can later find them by domain id.
        /// </summary>
        public void StartClock(TimeSpan gameTime, DateTime actualTimeUtc)
        {
            GameTime dwhGameTime = new GameTime(GetCurrentPhase(), gameTime);
            ActionMessage message = Extensions.CreateMessage(ActionType.Clock, ActionSubtype.Start, dwhGameTime,
                actualTimeUtc, TeamId.None);
            LogCreatedMessage(message);
        }

        public void StopClock(TimeSpan gameTime, DateTime actualTimeUtc)
        {
            GameTime dwhGameTime = new GameTime(GetCurrentPhase(), gameTime);
            ActionMessage message = Extensions.CreateMessage(ActionType.Clock, ActionSubtype.Stop, dwhGameTime,
                actualTimeUtc, TeamId.None);
            LogCreatedMessage(message);
        }

        /// <summary>
        /// Both Game End and Status Finished use the last phase end time, not the event time. Game
        /// End is keyed by domain id so EditGameFinish can find it.
        /// </summary>
        public void FinishGame(DateTime utcEventTime, int domainActionId)
        {
            State = GameStateDto.Finished;
            _gameEndTimeUtc = utcEventTime;
            var mappingKey = new DomainToDwhMappingKey(domainActionId);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Game, ActionSubtype.End, _lastPhaseEndGameTime, utcEventTime, TeamId.None), mappingKey);
            LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.Finished, _lastPhaseEndGameTime, utcEventTime, TeamId.None));
        }

        /// <summary>
        /// Changes only the Game End clock. _lastPhaseEndGameTime and the Status Finished message
        /// keep their earlier time.
        /// </summary>
        public void EditGameFinish(int domainActionId, DateTime editTimeUtc, TimeSpan gameTime)
        {
            var mappingKey = new DomainToDwhMappingKey(domainActionId);
            var actionMessage = GetActionMessage(mappingKey);
            actionMessage.Clock = gameTime.ToDwhGameTime();
            LogEditedMessage(actionMessage, editTimeUtc);
        }
        #endregion
    }
}
