/*
 * Turns the scorer's game events into in-venue feed action messages and keeps the shared last
 * status and summary messages current. Every public handler works inside the _sync lock, so events
 * reach the shared state one at a time: team scorers, clock state, timeouts calculator, action
 * message log and game action log. Registered actions are created, registered under their domain
 * id and appended to the game action log; inserted ones go to a given position. Edits look up the
 * stored message, change it and register it again. Deletions mark it deleted and take it out of
 * the game action log.
 */
using System;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;
using ActionType = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.ActionType;
using MatchStatus = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.MatchStatus;
using PeriodStatus = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.PeriodStatus;
using Timeout = QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts.Timeout;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    /// <summary>
    /// The game events that turn into feed actions: shots, fouls, turnovers, timeouts,
    /// substitutions, coach challenges, and the clock, period and match states.
    /// </summary>
    public sealed partial class InVenueFeedAggregatedValue : AggregatedValueBase
    {
        #region Shots

        /// <summary>
        /// The score goes first: the free throw counts as one point on its team's scorer, and the
        /// status score is rebuilt before any action message exists. When the event names a foul,
        /// the foul's message is looked up and handed to RegisterActionMessage with the free throw.
        /// A foul id that finds nothing leaves it null, and the free throw is still registered.
        /// </summary>
        public void ApplyFreeThrowRegistered(FreeThrowRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, 1, eventDto.Succeeded);
                // The status score is refreshed here, so it already holds the new total by the
                // time the free throw action is registered.
                UpdateLastStatusMessageFromScorers();

                ActionMessage foul = null;
                if (eventDto.FoulId != null)
                {
                    foul = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                // The subtype comes from the attempt's place in its sequence, given by
                // ShotSequenceNo and SequenceLength, such as the second attempt of a sequence of
                // two.
                var subType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                var actionMessage = CreateActionMessage(ActionType.FreeThrow, subType, eventDto.GameTime, eventDto.Succeeded);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                // The second chance, fast break and points from turnover qualifiers come straight
                // from the event.
                SetActionMessageFreeThrowQualifiers(actionMessage, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover);

                RegisterActionMessage(actionMessage, eventDto.GameActionId, foul);
                // The game action log entry is added after the message is registered, the same
                // order every registration here uses.
                _gameActionLog.AddGameAction(eventDto.GameActionId);
            }
        }

        public void ApplyFieldGoalShotTypeAssigned(FieldGoalShotTypeAssignedEventDto eventDto)
        {
            lock (_sync)
            {
                // Only the fast break qualifier and the subtype change; team, player, clock and
                // score stay as they are. An unknown id is ignored.
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                actionMessage.UpdateQualifier(ActionQualifier.FastBreak, eventDto.IsFastBreak);
                actionMessage.SubType = eventDto.ShotType.ToActionSubType();
                // Each edit passes the message's own MessageId to SetEdited before registering it
                // again under the same domain id.
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        public void ApplyFieldGoalAllocatedToPlayer(FieldGoalAllocatedToPlayerEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // The player is looked up in the team already on the message, so the field goal
                // must carry a team; a null TeamNumber makes .Value throw
                // InvalidOperationException.
                actionMessage.Pno = GetPlayerPno(actionMessage.TeamNumber!.Value, eventDto.PlayerId);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// The shot's points move from the old team's scorer to the new team's, and the linked
        /// actions (assist, block) follow the shot's new team.
        /// </summary>
        public void ApplyFieldGoalTeamUpdated(FieldGoalTeamUpdatedEventDto eventDto)
        {
            lock (_sync)
            {
                // The score moves only if the shot message exists; an unknown id changes neither
                // the score nor the status time.
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                // The points come from the stored action type: TwoPoints gives 2 and any other
                // type gives 3. A three-pointer moving from team 1 to team 2 takes 3 off team 1's
                // scorer and adds 3 to team 2's.
                var points = actionMessage.ActionType == ActionType.TwoPoints ? 2 : 3;
                GetTeamScorer(actionMessage.TeamNumber).RemoveShot(eventDto.GameActionId);
                // The shot's success is taken from the stored message, because this event only
                // carries the new team.
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, points, actionMessage.Success);
                UpdateLastStatusMessageFromScorers();

                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                // The pno referred to a player of the old team, so it is cleared; an allocation
                // event can set it again.
                actionMessage.Pno = null;
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);
                RegisterActionMessage(actionMessage, eventDto.GameActionId);

                // The event carries no game time, so the children get the parent's own period,
                // clock and actual time, rebuilt into a GameActionTimeInfoDto. In effect only
                // their team changes.
                var gameTime = new GameActionTimeInfoDto
                {
                    Period = new PeriodInfoDto { Number = actionMessage.Period, IsOvertime = actionMessage.PeriodType == PeriodType.Overtime },
                    GameTime = actionMessage.Clock,
                    ActualTimeUtc = actionMessage.TimeActual
                };
                var children = _actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                // Each updated child is registered again under its own domain id, with the edited
                // shot passed as its related message.
                foreach (var child in UpdateChildEventsTeamAndClockByParent(gameTime, eventDto.TeamId, children))
                {
                    RegisterActionMessage(child, child.ActionDomainId, actionMessage);
                }
            }
        }

        public void ApplyFieldGoalEdited(FieldGoalEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // The status time is stamped before the lookup, so it moves even when the shot is
                // unknown and nothing else changes.
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // Points follow the edited location: ScoringPointsDto.Two gives 2 and any other
                // value 3. The shot is removed from the scorer of the stored team and added to the
                // event's team, which covers a team change and a points change alike. A made 2
                // edited to a made 3 by the same team leaves that team one point higher.
                var points = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(actionMessage.TeamNumber).RemoveShot(eventDto.GameActionId);
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, points, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                // The parent and child updates do not always come in the same event.
                bool childUpdatesNeeded = eventDto.GameTime.GameTime != actionMessage.Clock || eventDto.TeamId.ToDataContractFormat() != actionMessage.TeamNumber;

                // childUpdatesNeeded has to be worked out before these assignments, because the
                // team assignment and SetGameTime overwrite the TeamNumber and Clock it compares.
                actionMessage.ActionType = points == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                actionMessage.SubType = eventDto.ShotType.ToActionSubType();
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                actionMessage.Success = eventDto.Succeeded;
                actionMessage.SetLocation(eventDto.Location);
                actionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                // The edit is stamped with the actual time inside the event's game time, not with
                // UtcEventTime.
                actionMessage.SetEdited(eventDto.GameTime.ActualTimeUtc, actionMessage.MessageId);
                actionMessage.UpdateQualifier(ActionQualifier.FastBreak, eventDto.IsFastBreak);
                // Fast break is always rewritten. Second chance and points from turnover are
                // updated only when the event has a value; otherwise the existing qualifier stays.
                if (eventDto.SecondChancePoints != null)
                {
                    actionMessage.UpdateQualifier(ActionQualifier.SecondChance, eventDto.SecondChancePoints.Value);
                }
                if (eventDto.PointsFromTurnover != null)
                {
                    actionMessage.UpdateQualifier(ActionQualifier.FromTurnover, eventDto.PointsFromTurnover.Value);
                }

                RegisterActionMessage(actionMessage, eventDto.GameActionId);

                // When neither the clock nor the team changed, the linked messages are left as
                // they are.
                if (!childUpdatesNeeded)
                {
                    return;
                }

                var children = _actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                foreach (var child in UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, children))
                {
                    RegisterActionMessage(child, child.ActionDomainId, actionMessage);
                }
            }
        }

        public void ApplyFieldGoalInserted(FieldGoalInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                // An inserted field goal changes the score exactly as a registered one does.
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var points = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, points, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionType = points == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                // The message is created against the game action the insert position points at,
                // with the event's game time.
                var actionMessage = CreateInsertedActionMessage(actionType, eventDto.ShotType.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime, eventDto.Succeeded);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                actionMessage.SetLocation(eventDto.Location);
                actionMessage.SetInserted(eventDto.UtcEventTime);
                // Unlike a registration, an insert carries the fast break flag, so it is applied
                // here.
                SetActionMessageFieldGoalQualifiers(actionMessage, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover, eventDto.Location);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                // The log entry goes to the given position rather than to the end.
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);
            }
        }

        /// <summary>
        /// A new field goal also ends an interruption, if one is active. The shooter is allocated
        /// by a later event.
        /// </summary>
        public void ApplyFieldGoalRegistered(FieldGoalRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                // ScoringPointsDto.Two gives a TwoPoints action worth 2; any other value gives
                // ThreePoints worth 3.
                var points = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, points, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionType = points == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                var actionMessage = CreateActionMessage(actionType, eventDto.GameTime, eventDto.Succeeded);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.SetLocation(eventDto.Location);
                // A field goal registration can't directly ascribe a fast break.
                SetActionMessageFieldGoalQualifiers(actionMessage, eventDto.SecondChancePoints, false, eventDto.PointsFromTurnover, eventDto.Location);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                _gameActionLog.AddGameAction(eventDto.GameActionId);

                // The interruption is resumed after the field goal is registered, so the
                // InProgress status action follows the shot.
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        #endregion

        #region Possession

        public void ApplyBallPossessionChanged(BallPossessionChangedEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                // Only the possession shown in the status changes. The action gets no domain id
                // and nothing is added to the game action log.
                _lastStatusMessage.Possession = eventDto.BallPossession.ToDataContractFormat();

                // The action's time is built from the event's actual time and its game time.
                var actionMessage = CreateActionMessage(ActionType.PossessionChange, GetInGameTime(eventDto.TimeActualUtc, eventDto.GameTime));
                RegisterActionMessage(actionMessage);
            }
        }

        public void ApplyPossessionArrowChanged(PossessionArrowChangedEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                // Same pattern as possession: the arrow direction goes into the status and an
                // action without a domain id is registered.
                _lastStatusMessage.PossessionArrow = eventDto.PossessionArrow.ToDataContractFormat();

                var actionMessage = CreateActionMessage(ActionType.PossessionArrowChange, GetInGameTime(eventDto.TimeActualUtc, eventDto.GameTime));
                RegisterActionMessage(actionMessage);
            }
        }

        #endregion

        #region Periods

        /// <summary>
        /// A period set up is pending: the clock is reset to the full length and the timeouts move
        /// to that period. This throws if no rules have been applied yet.
        /// </summary>
        public void ApplyPeriodSetup(PeriodStatus status, MatchStatus matchStatus, PeriodInfoDto period, DateTime actualTime)
        {
            lock (_sync)
            {
                // The clock is reset, stopped, to the period's full length as of actualTime. This
                // must happen before ApplyPeriodStatus, whose GetInGameTime reads the clock state,
                // so a 10 minute period gives its setup actions a clock of 10:00.
                _clockState = new ClockStateDto(actualTime, period.Length, false);
                // The calculator moves to the new period before the remaining timeouts are copied
                // into the status.
                _timeoutsCalculator.SetNextPeriod(new Period(period.Number, period.IsOvertime));
                UpdateTimeoutsRemaining(actualTime);

                // No action id is passed, so the period action is registered without one and
                // nothing goes into the game action log.
                ApplyPeriodStatus(status, matchStatus, period, null, actualTime);
            }
        }

        public void ApplyPeriodStart(PeriodStatus status, MatchStatus matchStatus, PeriodInfoDto period, int? actionId, DateTime actualTime)
        {
            lock (_sync)
            {
                // The clock state is not touched here; it changes when the clock start event
                // arrives.
                ApplyPeriodStatus(status, matchStatus, period, actionId, actualTime);
            }
        }

        /// <summary>
        /// An early end carries the clock at which the period was ended and the EndEarly qualifier;
        /// a regular end is at zero.
        /// </summary>
        public void ApplyPeriodEnd(PeriodStatus status, MatchStatus matchStatus, PeriodInfoDto period, int? actionId, DateTime actualTime, TimeSpan? earlyEndGameTime = null)
        {
            lock (_sync)
            {
                // A regular end sets the clock to zero. An early end keeps the event's clock, such
                // as 2:15 left, stopped at that value.
                var clock = earlyEndGameTime ?? TimeSpan.Zero;
                _clockState = new ClockStateDto(actualTime, clock, false);
                // The status clock is set from the same value before the period status is applied.
                UpdateLastStatusMessageTime(clock);

                ApplyPeriodStatus(status, matchStatus, period, actionId, actualTime, earlyEndGameTime);
            }
        }

        /// <summary>
        /// A confirmed period adds its whole-minute length to the summary duration.
        /// </summary>
        public void ApplyPeriodEndConfirm(PeriodStatus status, PeriodInfoDto period, int? actionId, DateTime actualTime)
        {
            lock (_sync)
            {
                // The cast drops any part minute: a 10 minute period adds 10 and a 12.5 minute
                // period adds 12.
                _lastSummaryMessage.Duration += (int)period.Length.TotalMinutes;

                // The match status is passed back as it stands, so only the period status changes.
                ApplyPeriodStatus(status, _lastStatusMessage.Status, period, actionId, actualTime);
            }
        }

        /// <summary>
        /// Only the clock of the early end action changes; an unknown action is ignored.
        /// </summary>
        public void ApplyPeriodEarlyEndEdit(int actionId, DateTime actualTime, TimeSpan? gameTime)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(actionId);
                if (actionMessage == null)
                {
                    return;
                }

                // A null game time is handed to SetGameClockTime as is. The clock state and status
                // clock move only when a time is given, and then stand stopped at it.
                actionMessage.SetGameClockTime(gameTime);
                actionMessage.SetEdited(actualTime, actionMessage.MessageId);
                RegisterActionMessage(actionMessage, actionId);

                if (gameTime != null)
                {
                    _clockState = new ClockStateDto(actualTime, gameTime.Value, false);
                    UpdateLastStatusMessageTime(gameTime.Value);
                }
            }
        }

        /// <summary>
        /// Going back to the previous period: it is current again and stands ended.
        /// </summary>
        public void ApplyPeriodSetupDelete(PeriodInfoDto previousPeriod, DateTime actualTime)
        {
            lock (_sync)
            {
                // The previous period stood ended, so the clock is set to zero and stopped.
                _clockState = new ClockStateDto(actualTime, TimeSpan.Zero, false);
                // ResetPeriod, not SetNextPeriod, moves the timeouts back. No action is registered
                // for this step and the game action log is untouched.
                _timeoutsCalculator.ResetPeriod(new Period(previousPeriod.Number, previousPeriod.IsOvertime));
                UpdateTimeoutsRemaining(actualTime);

                // The period is made current without going through ApplyPeriodStatus, so no period
                // or status action is created and the match duration is not refreshed.
                _currentPeriodInfoDto = previousPeriod;
                _lastStatusMessage.PeriodStatus = PeriodStatus.Ended;
                _lastStatusMessage.Period.Current = previousPeriod.Number;
                _lastStatusMessage.Period.PeriodType = previousPeriod.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
            }
        }

        /// <summary>
        /// The start action is marked deleted and the period is pending again.
        /// </summary>
        public void ApplyPeriodStartedDelete(int gameActionId, DateTime actualTime)
        {
            lock (_sync)
            {
                // The status moves back to pending even when the start action is not found. The
                // clock state is not touched.
                DeletePeriodAction(gameActionId, actualTime);

                _lastStatusMessage.PeriodStatus = PeriodStatus.Pending;
                _lastStatusMessage.Status = MatchStatus.PeriodBreak;
            }
        }

        /// <summary>
        /// The end action is marked deleted and the period is running again.
        /// </summary>
        public void ApplyPeriodEndedDelete(int gameActionId, PeriodInfoDto period, DateTime actualTime)
        {
            lock (_sync)
            {
                // As with the start, the status changes even when the end action is unknown. The
                // clock keeps the state the end left, so after a regular end it stays at zero.
                DeletePeriodAction(gameActionId, actualTime);

                _currentPeriodInfoDto = period;
                _lastStatusMessage.PeriodStatus = PeriodStatus.Started;
                _lastStatusMessage.Status = MatchStatus.InProgress;
            }
        }

        /// <summary>
        /// Callers hold the lock. An unknown id changes nothing; otherwise the message is marked
        /// deleted under its own MessageId, registered again and removed from the game action log.
        /// </summary>
        private void DeletePeriodAction(int gameActionId, DateTime actualTime)
        {
            var actionMessage = CloneActionMessageByDomainId(gameActionId);
            if (actionMessage == null)
            {
                return;
            }

            actionMessage.SetDeleted(actualTime, actionMessage.MessageId);
            RegisterActionMessage(actionMessage, gameActionId);
            _gameActionLog.RemoveGameAction(gameActionId);
        }

        /// <summary>
        /// Up to two actions are logged: an administrative one that names the status, and a game
        /// action (start or end) that goes to the play-by-play under the period action's id. The
        /// state is set first, because the actions' clock depends on it: the full length while
        /// pending or started, zero once ended, unless an early end gives its own clock.
        /// </summary>
        private void ApplyPeriodStatus(PeriodStatus status, MatchStatus matchStatus, PeriodInfoDto period, int? actionId,
            DateTime actualTime, TimeSpan? earlyEndGameTime = null)
        {
            _currentPeriodInfoDto = period;
            _lastStatusMessage.PeriodStatus = status;
            _lastStatusMessage.Status = matchStatus;
            _lastStatusMessage.Period.Current = period.Number;
            _lastStatusMessage.Period.PeriodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
            // Duration is refreshed at actualTime, but only once a match start has been recorded.
            UpdateMatchDuration(actualTime);

            // With an early end the action clock is the given time; otherwise it comes from the
            // clock state at actualTime.
            var time = earlyEndGameTime != null ? GetInGameTime(actualTime, earlyEndGameTime) : GetInGameTime(actualTime);

            var adminSubType = status.ToActionAdministrativeSubType();
            // A status with no administrative subtype produces no PeriodStatus action. The same
            // test below decides whether a Period action is created at all.
            if (adminSubType != ActionSubType.Unspecified)
            {
                RegisterActionMessage(CreateActionMessage(ActionType.PeriodStatus, adminSubType, time));
            }

            var gameSubType = status.ToActionGameSubType();
            if (gameSubType == ActionSubType.Unspecified)
            {
                return;
            }

            var periodMessage = CreateActionMessage(ActionType.Period, gameSubType, time);
            if (status == PeriodStatus.Confirmed)
            {
                // Confirmed and EndEarly are decided separately. ApplyPeriodEndConfirm passes no
                // early end time, so a confirmation carries only Confirmed.
                periodMessage.AddQualifier(ActionQualifier.Confirmed);
            }
            if (earlyEndGameTime != null)
            {
                periodMessage.AddQualifier(ActionQualifier.EndEarly);
            }

            RegisterActionMessage(periodMessage, actionId);
            // A confirmation registers its message under actionId but stays out of the game action
            // log; any other status with an id is appended.
            if (actionId != null && status != PeriodStatus.Confirmed)
            {
                _gameActionLog.AddGameAction(actionId.Value);
            }
        }

        #endregion

        #region Match

        public void ApplyMatchStatusChanged(MatchStatus status, DateTime actualTime)
        {
            lock (_sync)
            {
                // Status change and finish share this body: the time comes from the clock state
                // and no EndEarly is added.
                ApplyMatchStatus(status, actualTime, GetInGameTime(actualTime), false);
            }
        }

        public void ApplyMatchFinish(MatchStatus status, DateTime actualTime)
        {
            lock (_sync)
            {
                ApplyMatchStatus(status, actualTime, GetInGameTime(actualTime), false);
            }
        }

        /// <summary>
        /// The end action carries the clock at which the game was ended and the EndEarly qualifier.
        /// </summary>
        public void ApplyMatchEarlyFinish(MatchStatus status, DateTime actualTime, TimeSpan? gameTime)
        {
            lock (_sync)
            {
                // The early finish uses the given clock time and asks for EndEarly on the Game
                // action.
                ApplyMatchStatus(status, actualTime, GetInGameTime(actualTime, gameTime), true);
            }
        }

        /// <summary>
        /// Moves the clock of the last early end action; without one nothing changes.
        /// </summary>
        public void ApplyMatchEarlyFinishEdit(MatchStatus status, DateTime actualTime, TimeSpan? gameTime)
        {
            lock (_sync)
            {
                // The status is set before the search, so it changes even when no early end action
                // exists.
                _lastStatusMessage.Status = status;

                // The search runs over the messages GetCloneMessages(0) returns and takes the last
                // Game action that carries EndEarly. Messages with null Qualifiers fail the ==
                // true test.
                var endMessage = _actionMessageLog.GetCloneMessages(0)
                    .LastOrDefault(m => m.ActionType == ActionType.Game && m.Qualifiers?.Contains(ActionQualifier.EndEarly) == true);
                if (endMessage == null)
                {
                    return;
                }

                endMessage.SetGameClockTime(gameTime);
                endMessage.SetEdited(actualTime, endMessage.MessageId);
                // Registered without a domain id, like the early end message that ApplyMatchStatus
                // created.
                RegisterActionMessage(endMessage);
            }
        }

        /// <summary>
        /// A game that was ended early keeps the EndEarly qualifier on its completion.
        /// </summary>
        public void ApplyMatchComplete(MatchStatus status, DateTime actualTime, bool isEarlyEnded)
        {
            lock (_sync)
            {
                // A completion after an early end keeps EndEarly only when the caller passes
                // isEarlyEnded.
                ApplyMatchStatus(status, actualTime, GetInGameTime(actualTime), isEarlyEnded);
            }
        }

        private void ApplyMatchStatus(MatchStatus status, DateTime actualTime, GameActionTimeInfoDto time, bool isEarlyEnd)
        {
            // Callers hold the lock; the status is set before any action is created.
            _lastStatusMessage.Status = status;

            switch (status)
            {
                case MatchStatus.InProgress:
                    // Only the first InProgress sets the match start and the summary TimeActual.
                    // Later ones, such as after a delay or an interruption, leave both alone.
                    if (_matchStartTimeUtc == null)
                    {
                        _lastSummaryMessage.TimeActual = actualTime;
                        _matchStartTimeUtc = actualTime;
                    }
                    break;
                case MatchStatus.Complete:
                    // Complete stamps the summary end time each time it is applied.
                    _lastSummaryMessage.TimeEndActual = actualTime;
                    break;
            }

            // Duration is computed after the start may have been set, so the first InProgress
            // gives a duration of 0.
            UpdateMatchDuration(actualTime);

            // The Status action and the Game action are created independently, each only when the
            // status maps to a subtype.
            var adminSubType = status.ToActionAdministrativeSubType();
            if (adminSubType != ActionSubType.Unspecified)
            {
                RegisterActionMessage(CreateActionMessage(ActionType.Status, adminSubType, time));
            }

            var gameSubType = status.ToActionGameSubType();
            if (gameSubType != ActionSubType.Unspecified)
            {
                var gameMessage = CreateActionMessage(ActionType.Game, gameSubType, time);
                if (isEarlyEnd)
                {
                    gameMessage.AddQualifier(ActionQualifier.EndEarly);
                }
                RegisterActionMessage(gameMessage);
            }
        }

        private void UpdateMatchDuration(DateTime actualTime)
        {
            // Before any InProgress there is no start, and the duration is left as it is. The cast
            // truncates: a match started at 19:00 and measured at 20:47:30 gives 107 minutes.
            if (_matchStartTimeUtc != null)
            {
                _lastSummaryMessage.DurationActual = (int)(actualTime - _matchStartTimeUtc.Value).TotalMinutes;
            }
        }

        public void ApplyMatchDelay(DateTime actualTime, TimeSpan delay, MatchStartDelayReasonDto reason)
        {
            lock (_sync)
            {
                // A zero delay means the start is no longer delayed and sets InProgress; any other
                // delay sets Delayed.
                _lastStatusMessage.Status = delay != TimeSpan.Zero ? MatchStatus.Delayed : MatchStatus.InProgress;
                UpdateMatchDuration(actualTime);

                // No game time is given here, unlike the interruption action.
                var actionMessage = CreateActionMessage(ActionType.Status, ActionSubType.Delayed);
                // The value is whole minutes in invariant format, so a delay of 15 minutes 40
                // seconds gives 15.
                actionMessage.Value = ((int)delay.TotalMinutes).ToString(CultureInfo.InvariantCulture);
                // An unlisted reason throws NotSupportedException after the status and duration
                // have changed and before anything is registered. The lock is released as the
                // exception leaves it.
                actionMessage.AddQualifier(reason switch
                {
                    MatchStartDelayReasonDto.Unspecified => ActionQualifier.Unspecified,
                    MatchStartDelayReasonDto.PreviousGame => ActionQualifier.PrevGame,
                    MatchStartDelayReasonDto.TeamLate => ActionQualifier.TeamLate,
                    MatchStartDelayReasonDto.Early => ActionQualifier.Early,
                    MatchStartDelayReasonDto.Equipment => ActionQualifier.Equipment,
                    MatchStartDelayReasonDto.Venue => ActionQualifier.Venue,
                    MatchStartDelayReasonDto.Weather => ActionQualifier.Weather,
                    MatchStartDelayReasonDto.Spectator => ActionQualifier.Spectator,
                    MatchStartDelayReasonDto.Medical => ActionQualifier.Medical,
                    _ => throw new NotSupportedException($"Delay reason {reason} is not supported")
                });

                RegisterActionMessage(actionMessage);
            }
        }

        /// <summary>
        /// Interruptions shorter than five minutes are ignored completely and change no state.
        /// </summary>
        public void ApplyMatchInterruption(DateTime actualTime, TimeSpan? periodClockTime, TimeSpan duration, MatchInterruptionReasonDto reason)
        {
            // This check runs before the lock is taken. Exactly five minutes passes it, while 4:59
            // returns with no status or action change.
            if (duration < TimeSpan.FromMinutes(5))
            {
                return;
            }

            lock (_sync)
            {
                _lastStatusMessage.Status = MatchStatus.Interrupted;
                UpdateMatchDuration(actualTime);

                // The action's clock is the given period clock time at actualTime.
                var actionMessage = CreateActionMessage(ActionType.Status, ActionSubType.Interrupted, GetInGameTime(actualTime, periodClockTime));
                // PlayUnderReview maps to UnderReview. Any unlisted reason throws after the status
                // has already been set to Interrupted.
                actionMessage.AddQualifier(reason switch
                {
                    MatchInterruptionReasonDto.Unspecified => ActionQualifier.Unspecified,
                    MatchInterruptionReasonDto.Equipment => ActionQualifier.Equipment,
                    MatchInterruptionReasonDto.Venue => ActionQualifier.Venue,
                    MatchInterruptionReasonDto.Weather => ActionQualifier.Weather,
                    MatchInterruptionReasonDto.Spectator => ActionQualifier.Spectator,
                    MatchInterruptionReasonDto.Medical => ActionQualifier.Medical,
                    MatchInterruptionReasonDto.PlayUnderReview => ActionQualifier.UnderReview,
                    _ => throw new NotSupportedException($"Interruption reason {reason} is not supported")
                });

                RegisterActionMessage(actionMessage);
            }
        }

        private void ResumeMatchAfterInterruption(GameActionTimeInfoDto gameTime)
        {
            // Callers hold the lock. Only Interrupted is resumed; Delayed or any other status is
            // left alone. The callers are the field goal, turnover and foul registrations and the
            // clock start.
            if (_lastStatusMessage.Status != MatchStatus.Interrupted)
            {
                return;
            }

            _lastStatusMessage.Status = MatchStatus.InProgress;
            // The InProgress action takes the game time of the event that ended the interruption.
            RegisterActionMessage(CreateActionMessage(ActionType.Status, ActionSubType.InProgress, gameTime));
        }

        public void ApplyScoreStatusChanged(ScoreStatusDto status, GameActionTimeInfoDto actionTime)
        {
            lock (_sync)
            {
                // The capture status produces only an action; no status field changes.
                RegisterActionMessage(CreateActionMessage(ActionType.CaptureStatus, status.ToActionGameSubtype(), actionTime));
            }
        }

        #endregion

        #region Clock

        private TimeSpan? GetCurrentGameTime(DateTime atTimeUtc)
        {
            // Without a clock state there is no game time, and null is returned.
            if (_clockState == null)
            {
                return null;
            }

            var gameTime = _clockState.RemainingTime;
            if (_clockState.IsRunning)
            {
                // A running clock counts down the wall time since its timestamp: 5:00 stamped at
                // 12:00:00 and asked for at 12:00:20 gives 4:40. The result never goes below zero.
                gameTime -= atTimeUtc - _clockState.TimeStampUtc;
                if (gameTime < TimeSpan.Zero)
                {
                    gameTime = TimeSpan.Zero;
                }
            }

            return gameTime;
        }

        /// <summary>
        /// Only the Seconds and Minutes parts pick the qualifier, and Seconds wins. For example,
        /// plus 1:00 gives MinutePlus, and minus 0:30 gives SecondMinus. The value holds the total
        /// seconds in invariant format, such as "-30".
        /// </summary>
        public void ApplyClockAdjusted(ClockStateDto time, TimeSpan adjustment)
        {
            lock (_sync)
            {
                // The clock state is replaced by the state carried in the event, not computed from
                // the adjustment.
                _clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                var actionMessage = CreateActionMessage(ActionType.Clock, ActionSubType.Adjustment, GetInGameTime(time.TimeStampUtc, time.RemainingTime));
                // The value is the total seconds: plus 1:30 gives 90.
                actionMessage.Value = adjustment.TotalSeconds.ToString(CultureInfo.InvariantCulture);
                // TimeSpan.Seconds and Minutes are components, not totals, so plus 1:30 has
                // Seconds 30 and gets SecondPlus. A zero adjustment or a whole number of hours
                // gets no qualifier.
                if (adjustment.Seconds > 0)
                {
                    actionMessage.AddQualifier(ActionQualifier.SecondPlus);
                }
                else if (adjustment.Seconds < 0)
                {
                    actionMessage.AddQualifier(ActionQualifier.SecondMinus);
                }
                else if (adjustment.Minutes > 0)
                {
                    actionMessage.AddQualifier(ActionQualifier.MinutePlus);
                }
                else if (adjustment.Minutes < 0)
                {
                    actionMessage.AddQualifier(ActionQualifier.MinuteMinus);
                }

                RegisterActionMessage(actionMessage);
            }
        }

        public void ApplyClockStopped(ClockStateDto time)
        {
            lock (_sync)
            {
                // Stop and start take their state from the event and stamp the status clock with
                // its remaining time.
                _clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                RegisterActionMessage(CreateActionMessage(ActionType.Clock, ActionSubType.Stop, GetInGameTime(time.TimeStampUtc, time.RemainingTime)));
            }
        }

        public void ApplyClockStarted(ClockStateDto time)
        {
            lock (_sync)
            {
                _clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                var gameTime = GetInGameTime(time.TimeStampUtc, time.RemainingTime);
                // The resume runs before the start action is registered, so the InProgress status
                // action comes first.
                ResumeMatchAfterInterruption(gameTime);
                RegisterActionMessage(CreateActionMessage(ActionType.Clock, ActionSubType.Start, gameTime));
            }
        }

        #endregion

        #region Substitutions

        public void ApplySubstitutionRegistered(SubstitutionGroupRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // The single-team group passes no position, so each substitution is appended.
                RegisterSubstitutions(eventDto.TeamId, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.PlayerSubstitutions, null);
            }
        }

        public void ApplySubstitutionInserted(SubstitutionGroupInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                RegisterSubstitutions(eventDto.TeamId, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.PlayerSubstitutions, eventDto.Position);
            }
        }

        public void ApplySubstitutionsRegistered(SubstitutionsRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // Both teams' substitutions share the one group id, team 1 first; a null list for
                // either team adds nothing.
                RegisterSubstitutions(TeamIdDto.Team1, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.Team1PlayerSubstitutions, null);
                RegisterSubstitutions(TeamIdDto.Team2, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.Team2PlayerSubstitutions, null);
            }
        }

        public void ApplySubstitutionsInserted(SubstitutionsInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                // As above, with both teams inserted at the same position.
                RegisterSubstitutions(TeamIdDto.Team1, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.Team1PlayerSubstitutions, eventDto.Position);
                RegisterSubstitutions(TeamIdDto.Team2, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.Team2PlayerSubstitutions, eventDto.Position);
            }
        }

        public void ApplySubstitutionEdited(SubstitutionGroupEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // Deletions run first, then modifications, then additions. A null list of any kind
                // counts as empty.
                DeleteSubstitutions(eventDto.DeletedSubstitutionIds, eventDto.GameTime.ActualTimeUtc);

                foreach (var substitution in eventDto.ModifiedSubstitutions ?? Array.Empty<PlayerSubstitutionDto>())
                {
                    // A modified substitution that is not found is skipped, and the rest carry on.
                    var actionMessage = CloneActionMessageByDomainId(substitution.SubstitutionId);
                    if (actionMessage == null)
                    {
                        continue;
                    }

                    actionMessage.Pno = GetPlayerPno(eventDto.TeamId, substitution.PlayerId);
                    actionMessage.SubType = substitution.Type.Translate();
                    actionMessage.SetEdited(eventDto.GameTime.ActualTimeUtc, actionMessage.MessageId);
                    // SetGameTime uses the event's game time and the current rules, so every
                    // modified substitution takes the group's time.
                    actionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                    RegisterActionMessage(actionMessage, substitution.SubstitutionId);
                }

                // Added substitutions are appended to the log under the group id, though their
                // messages are marked inserted.
                AddEditedSubstitutions(eventDto.TeamId, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.AddedSubstitutions);
            }
        }

        public void ApplySubstitutionEdited(SubstitutionsEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // This form has no modified list: each team's deletions run, then each team's
                // additions, team 1 before team 2.
                DeleteSubstitutions(eventDto.Team1DeletedSubstitutionIds, eventDto.GameTime.ActualTimeUtc);
                DeleteSubstitutions(eventDto.Team2DeletedSubstitutionIds, eventDto.GameTime.ActualTimeUtc);

                AddEditedSubstitutions(TeamIdDto.Team1, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.Team1AddedSubstitutions);
                AddEditedSubstitutions(TeamIdDto.Team2, eventDto.GameTime, eventDto.SubstitutionGroupId, eventDto.Team2AddedSubstitutions);
            }
        }

        /// <summary>
        /// With a position the substitutions are inserted there, in the log and in the message.
        /// </summary>
        private void RegisterSubstitutions(TeamIdDto team, GameActionTimeInfoDto gameTime, Guid groupId,
            PlayerSubstitutionDto[] substitutions, GameActionRelativePositionDto? position)
        {
            foreach (var substitution in substitutions ?? Array.Empty<PlayerSubstitutionDto>())
            {
                var actionMessage = CreateSubstitutionActionMessage(team, gameTime, substitution);
                if (position == null)
                {
                    // Without a position the message is registered and the substitution is
                    // appended to the log with its group id.
                    RegisterActionMessage(actionMessage, substitution.SubstitutionId);
                    _gameActionLog.AddSubstitution(substitution.SubstitutionId, groupId);
                }
                else
                {
                    // With a position the message is marked inserted at the group's actual time
                    // before it is registered.
                    actionMessage.SetInserted(gameTime.ActualTimeUtc);
                    RegisterActionMessage(actionMessage, substitution.SubstitutionId);
                    _gameActionLog.InsertSubstitution(substitution.SubstitutionId, groupId, position.Value);
                }
            }
        }

        private void AddEditedSubstitutions(TeamIdDto team, GameActionTimeInfoDto gameTime, Guid groupId, PlayerSubstitutionDto[] substitutions)
        {
            foreach (var substitution in substitutions ?? Array.Empty<PlayerSubstitutionDto>())
            {
                // Substitutions added by an edit are always appended to the log, even though each
                // message is marked inserted.
                var actionMessage = CreateSubstitutionActionMessage(team, gameTime, substitution);
                actionMessage.SetInserted(gameTime.ActualTimeUtc);
                RegisterActionMessage(actionMessage, substitution.SubstitutionId);
                _gameActionLog.AddSubstitution(substitution.SubstitutionId, groupId);
            }
        }

        private void DeleteSubstitutions(int[] substitutionIds, DateTime actualTime)
        {
            // A null list deletes nothing, and an id that is not found is skipped.
            foreach (var substitutionId in substitutionIds ?? Array.Empty<int>())
            {
                var actionMessage = CloneActionMessageByDomainId(substitutionId);
                if (actionMessage == null)
                {
                    continue;
                }

                actionMessage.SetDeleted(actualTime, actionMessage.MessageId);
                RegisterActionMessage(actionMessage, substitutionId);
                _gameActionLog.RemoveGameAction(substitutionId);
            }
        }

        #endregion

        #region Turnovers and steals

        /// <summary>
        /// Shot-clock violations are labelled "24 seconds" when the rules ask for it, and "shot
        /// clock" otherwise.
        /// </summary>
        private static ActionSubType GetTurnoverSubType(ActionSubtypeDto turnoverType, bool use24SecTurnover)
        {
            // ShotClock and Sec24 are treated alike: with use24SecTurnover true both give
            // TwentyFourSecond, with false both give ShotClock. Every other type goes through
            // ToActionSubType.
            if (turnoverType is ActionSubtypeDto.ShotClock or ActionSubtypeDto.Sec24)
            {
                return use24SecTurnover ? ActionSubType.TwentyFourSecond : ActionSubType.ShotClock;
            }

            return turnoverType.ToActionSubType();
        }

        public void ApplyTurnoverEdited(TurnoverEditedEventDto eventDto, bool use24SecTurnover)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // Read before the fields below are overwritten: a changed clock or team means the
                // linked messages must follow.
                bool childUpdatesNeeded = eventDto.GameTime.GameTime != actionMessage.Clock || eventDto.TeamId.ToDataContractFormat() != actionMessage.TeamNumber;

                actionMessage.SubType = GetTurnoverSubType(eventDto.TurnoverType, use24SecTurnover);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                actionMessage.SetLocation(eventDto.Location);
                actionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                actionMessage.SetEdited(eventDto.GameTime.ActualTimeUtc, actionMessage.MessageId);
                // The turnover is registered before its children, which are then passed it as
                // their related message.
                RegisterActionMessage(actionMessage, eventDto.GameActionId);

                if (!childUpdatesNeeded)
                {
                    return;
                }

                var children = _actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                foreach (var child in UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, children))
                {
                    RegisterActionMessage(child, child.ActionDomainId, actionMessage);
                }
            }
        }

        public void ApplyTurnoverInserted(TurnoverInsertedEventDto eventDto, bool use24SecTurnover)
        {
            lock (_sync)
            {
                // The subtype goes through GetTurnoverSubType, so the 24-second choice applies to
                // inserts as well.
                var actionMessage = CreateInsertedActionMessage(ActionType.Turnover, GetTurnoverSubType(eventDto.TurnoverType, use24SecTurnover),
                    eventDto.Position.GameActionId, eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                actionMessage.SetLocation(eventDto.Location);
                actionMessage.SetInserted(eventDto.UtcEventTime);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                // Inserted at the given position, not appended.
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);
            }
        }

        public void ApplyTurnoverTypeAssigned(TurnoverTypeAssignedEventDto eventDto, bool use24SecTurnover)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // Only the subtype changes.
                actionMessage.SubType = GetTurnoverSubType(eventDto.TurnoverType, use24SecTurnover);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);
                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        public void ApplyTurnoverAllocated(TurnoverAllocatedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // The player is looked up in the team already on the message; a null TeamNumber
                // makes .Value throw InvalidOperationException.
                actionMessage.Pno = GetPlayerPno(actionMessage.TeamNumber!.Value, eventDto.PlayerId);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);
                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        public void ApplyTurnoverRegistered(TurnoverRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // A registered turnover has no subtype or player yet; ApplyTurnoverTypeAssigned
                // and ApplyTurnoverAllocated fill them in.
                var actionMessage = CreateActionMessage(ActionType.Turnover, eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.SetLocation(eventDto.Location);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                _gameActionLog.AddGameAction(eventDto.GameActionId);

                // Like a field goal or a foul, a turnover ends an interruption after its own
                // registration.
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        public void ApplyOffensiveFoulTurnoverRegistered(OffensiveFoulTurnoverRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // Without the foul nothing happens.
                var foul = CloneActionMessageByDomainId(eventDto.FoulId);
                if (foul == null)
                {
                    return;
                }

                var actionMessage = CreateActionMessage(ActionType.Turnover, ActionSubType.Offensive);
                // Team, player, clock and location all come from the foul. The turnover is
                // registered with the foul as its related message, and no game action log entry is
                // added.
                actionMessage.TeamNumber = foul.TeamNumber;
                actionMessage.Pno = foul.Pno;
                actionMessage.SetGameTime(foul);
                actionMessage.SetLocation(foul);

                RegisterActionMessage(actionMessage, eventDto.GameActionId, foul);
            }
        }

        /// <summary>
        /// The team is always the opponent of the parent turnover.
        /// </summary>
        public void ApplyStealEdited(StealEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // The steal and its parent turnover must both be found; if either is missing
                // nothing changes.
                var steal = CloneActionMessageByDomainId(eventDto.GameActionId);
                var turnover = steal == null ? null : CloneParentActionMessage(steal);
                if (steal == null || turnover == null)
                {
                    return;
                }

                // The team comes from the turnover, not from the event, and the player is looked
                // up in that team.
                steal.TeamNumber = GetOpponentTeam(turnover.TeamNumber);
                steal.Pno = GetPlayerPno(steal.TeamNumber.Value, eventDto.PlayerId);
                // The clock follows the turnover's.
                steal.SetGameTime(turnover);
                steal.SetEdited(eventDto.UtcEventTime, steal.MessageId);
                RegisterActionMessage(steal, eventDto.GameActionId);
            }
        }

        public void ApplyStealRegistered(StealRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // A steal needs its turnover; an unknown turnover id means nothing is registered.
                var turnover = CloneActionMessageByDomainId(eventDto.TurnoverId);
                if (turnover == null)
                {
                    return;
                }

                var steal = CreateActionMessage(ActionType.Steal);
                steal.TeamNumber = GetOpponentTeam(turnover.TeamNumber);
                steal.Pno = GetPlayerPno(steal.TeamNumber.Value, eventDto.PlayerId);
                steal.SetGameTime(turnover);

                // Registered with the turnover as its related message and not added to the game
                // action log.
                RegisterActionMessage(steal, eventDto.GameActionId, turnover);
            }
        }

        #endregion

        #region Timeouts

        public void ApplyTimeoutEdited(TimeoutEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // An unknown timeout is ignored, and the timeouts calculator is not told either.
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                actionMessage.SubType = eventDto.TimeoutType.ToActionSubType();
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                actionMessage.SetEdited(eventDto.GameTime.ActualTimeUtc, actionMessage.MessageId);
                // Both qualifiers are updated from the event flags.
                actionMessage.UpdateQualifier(ActionQualifier.BloodRule, eventDto.IsBloodRule);
                actionMessage.UpdateQualifier(ActionQualifier.CallReview, eventDto.IsCallReview);
                RegisterActionMessage(actionMessage, eventDto.GameActionId);

                // The calculator gets the edited timeout after the message is registered, and the
                // status then takes the new remaining counts.
                _timeoutsCalculator.EditTimeout(CreateTimeout(eventDto.GameActionId, eventDto.TeamId, eventDto.GameTime, eventDto.TimeoutType));
                UpdateTimeoutsRemaining(eventDto.UtcEventTime);
            }
        }

        public void ApplyTimeoutInserted(TimeoutInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CreateInsertedActionMessage(ActionType.TimeOut, eventDto.TimeoutType.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.SetInserted(eventDto.UtcEventTime);
                actionMessage.UpdateQualifier(ActionQualifier.BloodRule, eventDto.IsBloodRule);
                actionMessage.UpdateQualifier(ActionQualifier.CallReview, eventDto.IsCallReview);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                // The log entry and the calculator both insert rather than append.
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);

                _timeoutsCalculator.InsertTimeout(CreateTimeout(eventDto.GameActionId, eventDto.TeamId, eventDto.GameTime, eventDto.TimeoutType));
                UpdateTimeoutsRemaining(eventDto.UtcEventTime);
            }
        }

        public void ApplyTimeoutRegistered(TimeoutRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CreateActionMessage(ActionType.TimeOut, eventDto.TimeoutType.ToActionSubType(), eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                _gameActionLog.AddGameAction(eventDto.GameActionId);

                // Each path keeps the calculator in line with the log: a registration adds, an
                // insert inserts and an edit edits.
                _timeoutsCalculator.AddTimeout(CreateTimeout(eventDto.GameActionId, eventDto.TeamId, eventDto.GameTime, eventDto.TimeoutType));
                UpdateTimeoutsRemaining(eventDto.UtcEventTime);
            }
        }

        /// <summary>
        /// The timeout carries its period as a Period built from the game time's number and
        /// overtime flag, along with the clock and the type.
        /// </summary>
        private static Timeout CreateTimeout(int gameActionId, TeamIdDto teamId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType) =>
            new Timeout(gameActionId, teamId, new Period(gameTime.Period.Number, gameTime.Period.IsOvertime), gameTime.GameTime, timeoutType);

        /// <summary>
        /// The status shows only the full timeouts that are left; index 0 is team 1 and index 1 is
        /// team 2.
        /// </summary>
        private void UpdateTimeoutsRemaining(DateTime time)
        {
            // The status time is stamped with the given time as well. Scores must hold at least
            // two entries, one per team.
            UpdateLastStatusMessageTime(time);
            _lastStatusMessage.Scores[0].TimeoutsRemaining = _timeoutsCalculator.TeamDetails[TeamIdDto.Team1].FullTimeoutsLeft;
            _lastStatusMessage.Scores[1].TimeoutsRemaining = _timeoutsCalculator.TeamDetails[TeamIdDto.Team2].FullTimeoutsLeft;
        }

        #endregion

        #region Fouls

        public void ApplyFoulOnEdited(FoulOnEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // Both the foul-on message and its parent foul must be found.
                var foulOn = CloneActionMessageByDomainId(eventDto.GameActionId);
                var foul = foulOn == null ? null : CloneParentActionMessage(foulOn);
                if (foulOn == null || foul == null)
                {
                    return;
                }

                // The fouled player's team is always the opponent of the foul's team, and the
                // clock copies the foul's.
                foulOn.TeamNumber = GetOpponentTeam(foul.TeamNumber);
                foulOn.Pno = GetPlayerPno(foulOn.TeamNumber.Value, eventDto.PlayerId);
                foulOn.SetGameTime(foul);
                foulOn.SetEdited(eventDto.UtcEventTime, foulOn.MessageId);
                RegisterActionMessage(foulOn, eventDto.GameActionId);
            }
        }

        public void ApplyFoulOnRegistered(FoulOnRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // Nothing is registered without the foul.
                var foul = CloneActionMessageByDomainId(eventDto.FoulId);
                if (foul == null)
                {
                    return;
                }

                var foulOn = CreateActionMessage(ActionType.FoulOn);
                foulOn.TeamNumber = GetOpponentTeam(foul.TeamNumber);
                foulOn.Pno = GetPlayerPno(foulOn.TeamNumber.Value, eventDto.PlayerId);
                foulOn.SetGameTime(foul);

                // Registered with the foul as its related message and not added to the game action
                // log.
                RegisterActionMessage(foulOn, eventDto.GameActionId, foul);
            }
        }

        /// <summary>
        /// Any linked offensive turnover is kept in line with the foul's player, team and clock.
        /// </summary>
        public void ApplyFoulEdited(FoulEditedEventDto eventDto)
        {
            lock (_sync)
            {
                // The status time and fouls are refreshed before the lookup, so they change even
                // for an unknown foul.
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foul = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foul == null)
                {
                    return;
                }

                // The parent and child updates do not always come in the same event.
                bool childUpdatesNeeded = eventDto.GameTime.GameTime != foul.Clock || eventDto.TeamId.ToDataContractFormat() != foul.TeamNumber;

                foul.SubType = eventDto.FoulType.ToActionSubType();
                // The foul resolves its person with GetPersonPno and the event's role, where the
                // other handlers use GetPlayerPno.
                foul.Pno = GetPersonPno(eventDto.TeamId, eventDto.PersonId, eventDto.PersonRole);
                foul.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                foul.SetLocation(eventDto.Location);
                foul.SetGameTime(eventDto.GameTime, _currentRules);
                foul.SetEdited(eventDto.GameTime.ActualTimeUtc, foul.MessageId);
                SetActionMessageFoulTypeQualifiers(foul, eventDto.FoulType);
                // The awarded free throws and the missed attempt threshold are set again from the
                // event.
                SetSetActionMessageFoulAwardedFreeThrows(foul, eventDto.AwardedFreeThrowCount, eventDto.MissedAttemptThreshold);
                RegisterActionMessage(foul, eventDto.GameActionId);

                // The linked offensive turnover is the last Turnover message whose
                // PreviousActionId equals the foul's ActionNumber.
                var turnover = _actionMessageLog.GetCloneMessages(0)
                    .LastOrDefault(m => m.PreviousActionId == foul.ActionNumber && m.ActionType == ActionType.Turnover);
                if (turnover != null)
                {
                    turnover.Pno = foul.Pno;
                    turnover.TeamNumber = foul.TeamNumber;
                    // Only the turnover's game clock is set here; its period is not changed.
                    turnover.SetGameClockTime(eventDto.GameTime.GameTime);
                    turnover.SetEdited(eventDto.GameTime.ActualTimeUtc, turnover.MessageId);
                    RegisterActionMessage(turnover, turnover.ActionDomainId, foul);
                }

                // The turnover is kept in line on every edit, while the other children are updated
                // only when the foul's clock or team changed.
                if (!childUpdatesNeeded)
                {
                    return;
                }

                var children = _actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                foreach (var child in UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, children))
                {
                    RegisterActionMessage(child, child.ActionDomainId, foul);
                }
            }
        }

        public void ApplyFoulInserted(FoulInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                // An inserted foul gets its type, person, team, location, qualifiers and free
                // throws in one step, and is inserted in the log at the given position.
                var foul = CreateInsertedActionMessage(ActionType.Foul, eventDto.FoulType.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime);
                foul.Pno = GetPersonPno(eventDto.TeamId, eventDto.PersonId, eventDto.PersonRole);
                foul.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                foul.SetLocation(eventDto.Location);
                foul.SetInserted(eventDto.UtcEventTime);
                SetActionMessageFoulTypeQualifiers(foul, eventDto.FoulType);
                SetSetActionMessageFoulAwardedFreeThrows(foul, eventDto.AwardedFreeThrowCount, eventDto.MissedAttemptThreshold);

                RegisterActionMessage(foul, eventDto.GameActionId);
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);
            }
        }

        public void ApplyFoulAwarded(FoulAwardedWithFreeThrowsEventDto eventDto)
        {
            lock (_sync)
            {
                var foul = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foul == null)
                {
                    return;
                }

                // Only the free throw count and threshold change.
                foul.SetEdited(eventDto.UtcEventTime, foul.MessageId);
                SetSetActionMessageFoulAwardedFreeThrows(foul, eventDto.FreeThrowCount, eventDto.MissedAttemptThreshold);
                RegisterActionMessage(foul, eventDto.GameActionId);
            }
        }

        public void ApplyFoulTypeAssigned(FoulTypeAssignedEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foul = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foul == null)
                {
                    return;
                }

                // The type and its qualifiers change; the free throws stay as they were.
                foul.SubType = eventDto.FoulType.ToActionSubType();
                foul.SetEdited(eventDto.UtcEventTime, foul.MessageId);
                SetActionMessageFoulTypeQualifiers(foul, eventDto.FoulType);
                RegisterActionMessage(foul, eventDto.GameActionId);
            }
        }

        public void ApplyFoulAllocated(int gameActionId, long? playerId, DateTime actualTime)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(actualTime);
                UpdateLastStatusMessageFouls();

                var foul = CloneActionMessageByDomainId(gameActionId);
                if (foul == null)
                {
                    return;
                }

                // The team must already be on the foul; a null TeamNumber makes .Value throw
                // InvalidOperationException. A null playerId is passed through to GetPlayerPno.
                foul.Pno = GetPlayerPno(foul.TeamNumber!.Value, playerId);
                foul.SetEdited(actualTime, foul.MessageId);
                RegisterActionMessage(foul, gameActionId);
            }
        }

        /// <summary>
        /// A new foul also ends an interruption, if one is active. The person is allocated by a
        /// later event.
        /// </summary>
        public void ApplyFoulRegistered(FoulRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                // A registered foul has type, team, location and type qualifiers, but no person or
                // free throws yet.
                var foul = CreateActionMessage(ActionType.Foul, eventDto.FoulType.ToActionSubType(), eventDto.GameTime);
                foul.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                foul.SetLocation(eventDto.Location);
                SetActionMessageFoulTypeQualifiers(foul, eventDto.FoulType);

                RegisterActionMessage(foul, eventDto.GameActionId);
                _gameActionLog.AddGameAction(eventDto.GameActionId);

                // The interruption is resumed after the foul is registered and logged.
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        public void ApplyFoulDoubleRegistered(FoulDoubleRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                // The second foul of a double needs the first. If the first is missing, only the
                // status time and fouls have changed.
                var firstFoul = CloneActionMessageByDomainId(eventDto.FirstFoulId);
                if (firstFoul == null)
                {
                    return;
                }

                // The second foul copies the first's subtype and every qualifier, then adds
                // Double. A first foul by team 1 yields a Double foul for team 2 at the same clock
                // and location.
                var foul = CreateActionMessage(ActionType.Foul, firstFoul.SubType);
                foreach (var qualifier in firstFoul.Qualifiers ?? Array.Empty<ActionQualifier>())
                {
                    foul.AddQualifier(qualifier);
                }
                foul.AddQualifier(ActionQualifier.Double);
                foul.TeamNumber = GetOpponentTeam(firstFoul.TeamNumber);
                // The person id is resolved as a player of the opposing team.
                foul.Pno = GetPlayerPno(foul.TeamNumber.Value, eventDto.PersonId);
                foul.SetGameTime(firstFoul);
                foul.SetLocation(firstFoul);

                RegisterActionMessage(foul, eventDto.GameActionId);
                // Unlike a foul-on or a steal, the second foul of a double gets its own game
                // action log entry.
                _gameActionLog.AddGameAction(eventDto.GameActionId);
            }
        }

        #endregion

        #region Rebounds and blocks

        /// <summary>
        /// The rebound is offensive when it goes to the shooter's team and defensive otherwise.
        /// </summary>
        public void ApplyReboundEdited(ReboundEditedEventDto eventDto)
        {
            lock (_sync)
            {
                var shot = CloneActionMessageByDomainId(eventDto.ShotId);
                var rebound = CloneActionMessageByDomainId(eventDto.GameActionId);
                // Both the rebound and its shot must be found, otherwise nothing changes.
                if (rebound == null || shot == null)
                {
                    return;
                }

                // Offensive or defensive is worked out again from the edited team: a team 2 shot
                // rebounded by team 2 is Offensive, and by team 1 is Defensive.
                rebound.SubType = shot.TeamNumber == eventDto.TeamId.ToDataContractFormat() ? ActionSubType.Offensive : ActionSubType.Defensive;
                rebound.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                rebound.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                rebound.SetGameTime(eventDto.GameTime, _currentRules);
                rebound.SetEdited(eventDto.GameTime.ActualTimeUtc, rebound.MessageId);
                // The rebound qualifiers take the resolved pno and the dead ball flag.
                SetActionMessageReboundQualifiers(rebound, rebound.Pno, eventDto.IsDeadBall);

                RegisterActionMessage(rebound, eventDto.GameActionId, shot);
            }
        }

        public void ApplyReboundRegistered(ReboundRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                var shot = CloneActionMessageByDomainId(eventDto.ShotId);
                if (shot == null)
                {
                    return;
                }

                // Registration uses the same rule, comparing the shot's team with the rebounding
                // team.
                var subType = shot.TeamNumber == eventDto.TeamId.ToDataContractFormat() ? ActionSubType.Offensive : ActionSubType.Defensive;
                var rebound = CreateActionMessage(ActionType.Rebound, subType, eventDto.GameTime);
                rebound.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                rebound.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                SetActionMessageReboundQualifiers(rebound, rebound.Pno, eventDto.IsDeadBall);

                // Registered with the shot as its related message and not added to the game action
                // log.
                RegisterActionMessage(rebound, eventDto.GameActionId, shot);
            }
        }

        public void ApplyFreeThrowAutoReboundRegistered(FreeThrowAutoReboundRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                var freeThrow = CloneActionMessageByDomainId(eventDto.FreeThrowId);
                if (freeThrow == null)
                {
                    return;
                }

                // An automatic rebound has no subtype, team or player; it takes only the free
                // throw's clock.
                var rebound = CreateActionMessage(ActionType.Rebound);
                rebound.SetGameTime(freeThrow);

                RegisterActionMessage(rebound, eventDto.GameActionId, freeThrow);
            }
        }

        public void ApplyBlockEdited(BlockEditedEventDto eventDto)
        {
            lock (_sync)
            {
                var block = CloneActionMessageByDomainId(eventDto.GameActionId);
                var fieldGoal = block == null ? null : CloneParentActionMessage(block);
                // Both the block and its parent field goal must be found.
                if (block == null || fieldGoal == null)
                {
                    return;
                }

                // The block's team is always the field goal team's opponent, the player is looked
                // up there, and the clock follows the field goal.
                block.TeamNumber = GetOpponentTeam(fieldGoal.TeamNumber);
                block.Pno = GetPlayerPno(block.TeamNumber.Value, eventDto.PlayerId);
                block.SetGameTime(fieldGoal);
                block.SetEdited(eventDto.UtcEventTime, block.MessageId);

                RegisterActionMessage(block, eventDto.GameActionId);
            }
        }

        #endregion

        #region Head coach challenges

        /// <summary>
        /// A challenge starts without a type or outcome; both are assigned by later events.
        /// </summary>
        public void ApplyCoachChallengeAdded(HeadCoachChallengeRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // The subtype is Unspecified and no outcome qualifier is set until later events
                // assign them.
                var actionMessage = CreateActionMessage(ActionType.HeadCoachChallenge, ActionSubType.Unspecified, eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                _gameActionLog.AddGameAction(eventDto.GameActionId);
            }
        }

        public void ApplyCoachChallengeInserted(HeadCoachChallengeInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                // An insert has its subtype and outcome at once, translated the same way as the
                // edits.
                var actionMessage = CreateInsertedActionMessage(ActionType.HeadCoachChallenge, EventTranslator.Translate(eventDto.SubType),
                    eventDto.Position.GameActionId, eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                SetCoachChallengeOutcome(actionMessage, eventDto.Outcome);
                actionMessage.SetInserted(eventDto.UtcEventTime);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);
            }
        }

        public void ApplyCoachChallengeEdited(HeadCoachChallengeEditedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // An edit rewrites team, subtype, outcome and game time together.
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.SubType = EventTranslator.Translate(eventDto.SubType);
                SetCoachChallengeOutcome(actionMessage, eventDto.Outcome);
                actionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        public void ApplyCoachChallengeOutcomeAssigned(HeadCoachChallengeOutcomeAssignedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                SetCoachChallengeOutcome(actionMessage, eventDto.Outcome);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        public void ApplyCoachChallengeTypeAssigned(HeadCoachChallengeTypeAssignedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                actionMessage.SubType = EventTranslator.Translate(eventDto.SubType);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        public void ApplyCoachChallengePeriodTimeSet(HeadCoachChallengePeriodTimeSetEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // Only the game time changes, applied with the current rules.
                actionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        private static void SetCoachChallengeOutcome(ActionMessage actionMessage, HeadCoachChallengeOutcomeDto outcome)
        {
            // CoachChallengeAccepted is updated with true only for Successful, and
            // CoachChallengeRejected only for Unsuccessful. Any other outcome passes false to
            // both.
            actionMessage.UpdateQualifier(ActionQualifier.CoachChallengeAccepted, outcome == HeadCoachChallengeOutcomeDto.Successful);
            actionMessage.UpdateQualifier(ActionQualifier.CoachChallengeRejected, outcome == HeadCoachChallengeOutcomeDto.Unsuccessful);
        }

        #endregion
    }
}
