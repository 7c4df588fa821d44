/*
 * Turns live game events (finish, interruption, delay, ball movement, shots and goals) into action
 * messages kept in _gameActionMessages, and passes each change to the Log* methods as created,
 * updated, edited, inserted or deleted. Shots are looked up by their domain id through
 * GetActionMessage. A save is a child message linked to its shot. A goal produces a successful
 * shot, keyed with CreateShotResultingGoalKey, plus a goal message linked to it. Instance state
 * shared across calls includes State, _isGameInterrupted and the start and end times. Ball moves,
 * shots and goals first call ResumeInterruptedGame, so the next such event closes an open
 * interruption.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.Logging;
using Newtonsoft.Json.Converters;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Undoes a game finish: the state goes back to InProgress and the end time is cleared, so
        /// a later summary reports "Unfinished". The status message mapped to domainActionId is
        /// logged as deleted, and a new InProgress status message built from it is logged after it.
        /// </summary>
        public void DeleteGameFinish(DateTime utcDeleteTime, int domainActionId)
        {
            State = GameStateDto.InProgress;
            _gameEndTimeUtc = null;
            var key = new DomainToDwhMappingKey(domainActionId);
            var lastGameStatusMessage = GetActionMessage(key);
            LogDeletedMessage(lastGameStatusMessage, utcDeleteTime);
            LogCreatedMessage(ActionType.Status.CreateMessage(ActionSubtype.InProgress, lastGameStatusMessage, utcDeleteTime));
        }

        /// <summary>
        /// Order matters: the last Game/End message is marked Confirmed and logged as updated
        /// before the summary is published. The Complete status message, stamped with
        /// _lastPhaseEndGameTime, is logged last.
        /// </summary>
        public void FinalizeGame(DateTime actualTimeUtc)
        {
            State = GameStateDto.Completed;
            var gameEndMessage = _gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.End);
            gameEndMessage.AddQualifier(ActionQualifierName.Confirmed);
            LogUpdatedMessage(gameEndMessage, actualTimeUtc);
            PublishSummaryMessage();
            LogCreatedMessage(ActionType.Status.CreateMessage(ActionSubtype.Complete, _lastPhaseEndGameTime, actualTimeUtc));
        }

        /// <summary>
        /// Duration runs from the game start time to the TimeActual of the last Game/End message,
        /// or of the last message of any kind when no End exists. With no start time the duration
        /// stays 0. A negative result is logged as a warning and clamped to 0. Both duration fields
        /// receive the same value.
        /// </summary>
        private void PublishSummaryMessage()
        {
            ActionMessage gameEndMessage = _gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.End);

            int durationInMinutes = 0;
            if (_gameStartTimeUtc.HasValue)
            {
                var lastAction = _gameActionMessages.Last();
                // Rounds half away from zero: a start of 15:00:00 and an end of 16:34:30 give 94.5
                // minutes, which becomes 95, while 94.4 minutes becomes 94.
                durationInMinutes = (int)Math.Round((((gameEndMessage ??lastAction).TimeActual - _gameStartTimeUtc.Value).TotalMinutes), MidpointRounding.AwayFromZero);
            }

            if (durationInMinutes < 0)
            {
                _logger.Warn($"Could not calculate correct match duration. Match duration calculated: { durationInMinutes }");
                durationInMinutes = 0;
            }

            var summaryMessage = new SummaryMessage
            {
                Attendance = _spectatorsCount,
                TemperatureInDegreesCelsius = _temperatureInCelsius,
                TimeActualUtc = _gameStartTimeUtc ?? default,
                TimeEndActualUtc = "Unfinished",
                DurationInMinutes = durationInMinutes,
                DurationActualInMinutes = durationInMinutes
            };

            // The end time overwrites the "Unfinished" placeholder only when _gameEndTimeUtc is
            // set. It is formatted with the DateTimeFormat and Culture exposed by
            // UtcDateTimeConverter.
            if (_gameEndTimeUtc.HasValue)
            {
                var utcConverter = new UtcDateTimeConverter();
                summaryMessage.TimeEndActualUtc = _gameEndTimeUtc.Value.ToString(utcConverter.DateTimeFormat, utcConverter.Culture);
            }

            AddSequenceMessage(summaryMessage);
        }

        /// <summary>
        /// Logs an Interrupted status message with the translated reason as a qualifier and the
        /// delay in whole minutes as its value. Setting _isGameInterrupted makes the next
        /// ResumeInterruptedGame call emit a resume message.
        /// </summary>
        public void InterruptGame(TimeSpan delay, GameInterruptReason reason, DateTime actualTimeUtc, GameTime gameTime)
        {
            var message = ActionType.Status.CreateMessage(ActionSubtype.Interrupted, gameTime, actualTimeUtc);
            message.AddQualifier(EventTranslator.Translate(reason));
            SetDelayTime(delay, message);
            _isGameInterrupted = true;
            LogCreatedMessage(message);
        }

        public void CancelGameInterruption(DateTime actualTime)
        {
            // Resumes at the clock of the most recent message, or at zero game time formatted by
            // ToDwhGameTime when there are no messages yet.
            ResumeInterruptedGame(_gameActionMessages.LastOrDefault()?.Clock ?? TimeSpan.Zero.ToDwhGameTime(), actualTime);
        }

        /// <summary>
        /// Does nothing unless an interruption is open. The flag is cleared before the message is
        /// built, so repeated calls emit a single resume message. The subtype is EndOfBreak during
        /// a PeriodBreak and Resumed otherwise, and the phase comes from GetCurrentPhase.
        /// </summary>
        private void ResumeInterruptedGame(string gameTime, DateTime actualTime)
        {
            if (!_isGameInterrupted)
            {
                return;
            }

            _isGameInterrupted = false;
            var sub = State == GameStateDto.PeriodBreak ? ActionSubtype.EndOfBreak : ActionSubtype.Resumed;
            var gameResumedMessage = ActionType.Status.CreateMessage(sub, new GameTime(GetCurrentPhase(), gameTime), actualTime);
            LogCreatedMessage(gameResumedMessage);
        }

        /// <summary>
        /// A delay is always stamped at GameStart game time, whatever the current clock is.
        /// </summary>
        public void DelayGame(TimeSpan delay, GameDelayReason reason, DateTime actualTimeUtc)
        {
            var message = CreateDelayMessage(actualTimeUtc);
            message.AddQualifier(EventTranslator.Translate(reason));
            SetDelayTime(delay, message);
            LogCreatedMessage(message);
        }

        /// <summary>
        /// Cancelling a delay logs a Delayed message whose Value is "0", then a Ready status
        /// message at game start, in that order.
        /// </summary>
        public void CancelGameDelay(DateTime actualTimeUtc)
        {
            var message = CreateDelayMessage(actualTimeUtc);
            message.Value = "0";
            var gameResumedMessage = ActionType.Status.CreateMessage(ActionSubtype.Ready, GameTime.GameStart, actualTimeUtc);
            LogCreatedMessage(message);
            LogCreatedMessage(gameResumedMessage);
        }

        private static ActionMessage CreateDelayMessage(DateTime actualTimeUtc)
        {
            return ActionType.Status.CreateMessage(ActionSubtype.Delayed, GameTime.GameStart, actualTimeUtc);
        }

        private static void SetDelayTime(TimeSpan delay, ActionMessage actionMessage)
        {
            // The cast truncates the minutes: a 90 second delay gives 1, and anything under a
            // minute gives 0, in which case Value is left unchanged.
            var delayInMinutes = (int)delay.TotalMinutes;
            if (delayInMinutes == 0)
            {
                return;
            }

            actionMessage.Value = delayInMinutes.ToString();
        }
        
        public void MoveBall(DateTime utcEventTime, GameTime gameTime, TeamId teamInPossession, Location location)
        {
            // Runs before the possession message is created, so any resume message is logged ahead
            // of it at the same clock.
            ResumeInterruptedGame(gameTime.Time, utcEventTime);

            var message = ActionType.PossessionChange.CreateMessage(gameTime, utcEventTime, teamInPossession);
            message.Area = GetActionArea(teamInPossession, location);
            message.TeamNumber = EventTranslator.Translate(teamInPossession);
            message.SetPitchLocation(location);

            LogCreatedMessage(message);
        }

        /// <summary>
        /// Unlike MoveBall, this neither resumes an interruption nor sets a pitch location; the
        /// area comes only from GetOffensiveActionArea for the team in possession.
        /// </summary>
        public void MoveOffensiveDangerZone(DateTime utcEventTime, GameTime gameTime, TeamId teamInPossession)
        {
            var message = ActionType.PossessionChange.CreateMessage(gameTime, utcEventTime, teamInPossession);
            message.Area = GetOffensiveActionArea(teamInPossession);
            message.TeamNumber = EventTranslator.Translate(teamInPossession);

            LogCreatedMessage(message);
        }

        public void AddShot(int shotDomainId, GameTime gameTime, DateTime actualTimeUtc, TeamId teamId, Location location)
        {
            ResumeInterruptedGame(gameTime.Time, actualTimeUtc);
            var message = ActionType.Shot.CreateMessage(gameTime, actualTimeUtc, teamId);
            message.SetPitchLocation(location);
            // Logged under shotDomainId so that the outcome, location, save and edit methods can
            // find this message again by that id. No outcome is set here.
            LogCreatedMessage(message, shotDomainId);
        }

        public void AssignShotOutcome(int shotDomainId, ShotOutcome shotOutcome, DateTime editedTimeUtc)
        {
            var message = GetActionMessage(shotDomainId);
            SetShotOutcome(message, shotOutcome);
            LogUpdatedMessage(message, editedTimeUtc);
        }

        private void SetShotOutcome(ActionMessage message, ShotOutcome shotOutcome)
        {
            switch (shotOutcome)
            {
                // Off- and on-target shots drop the blocked qualifier; a blocked shot drops the
                // goal mouth qualifier, since the two are kept exclusive here.
                case ShotOutcome.OffTarget:
                    message.Success = false;
                    message.RemoveQualifier(ActionQualifierName.Blocked);
                    break;
                case ShotOutcome.OnTarget:
                    message.Success = true;
                    message.RemoveQualifier(ActionQualifierName.Blocked);
                    break;
                case ShotOutcome.Blocked:
                    message.Success = false;
                    message.RemoveQualifier(ActionQualifierName.GoalMouth);
                    message.AddQualifier(ActionQualifierName.Blocked);
                    break;
                // An unknown outcome throws before the message is changed, so callers never reach
                // their logging step.
                default:
                    throw new ArgumentOutOfRangeException(nameof(shotOutcome), shotOutcome, null);
            }
        }

        /// <summary>
        /// A zone sets or replaces the GoalMouth qualifier, and a null zone removes it. An update
        /// is logged only when the message actually changes.
        /// </summary>
        public void AssignShotOutcomeLocation(int shotDomainId, ShotOutcomeZone? zone, DateTime editedTimeUtc)
        {
            var message = GetActionMessage(shotDomainId);

            if (zone.HasValue)
            {
                message.TryGetQualifier(ActionQualifierName.GoalMouth, out var currentQualifier);

                var newQualifier = new Qualifier(ActionQualifierName.GoalMouth, EventTranslator.Translate(zone));
                // When the existing GoalMouth qualifier already carries the translated value, the
                // method returns without logging.
                if (currentQualifier?.Value == newQualifier.Value && currentQualifier?.Name == newQualifier.Name)
                {
                    return;
                }

                message.AddOrChangeQualifierValue(newQualifier);

                LogUpdatedMessage(message, editedTimeUtc);
                return;
            }

            if (!message.ContainsQualifier(ActionQualifierName.GoalMouth))
            {
                return;
            }

            message.RemoveQualifier(ActionQualifierName.GoalMouth);
            LogUpdatedMessage(message, editedTimeUtc);
        }

        public void AssignShotPitchLocation(int shotDomainId, Location location, DateTime editedTimeUtc)
        {
            var message = GetActionMessage(shotDomainId);
            message.SetPitchLocation(location);
            // The area is recomputed from the team number already stored on the message, because
            // only the location changes here.
            message.Area = GetActionArea(message.TeamNumber, location);
            LogUpdatedMessage(message, editedTimeUtc);
        }

        public void HandleShotSave(int shotDomainId, bool wasSaved, bool isTeamSave, DateTime editedTimeUtc)
        {
            HandleShotSave(shotDomainId, GetActionMessage(shotDomainId), wasSaved, isTeamSave, editedTimeUtc);
        }

        /// <summary>
        /// Keeps the linked Save message in line with the shot. An existing save is deleted when
        /// wasSaved is null or false. A missing save is created only when wasSaved is true.
        /// Otherwise the existing save is edited, and only if its clock, team or player differ from
        /// the values derived from the shot. The public overload always passes a non-null wasSaved,
        /// while EditShot can pass null.
        /// </summary>
        private void HandleShotSave(int shotDomainId, ActionMessage shotMessage, bool? wasSaved, bool isTeamSave, DateTime editedTimeUtc)
        {
            var saveMessage = _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(shotDomainId), ActionType.Save);

            if (DeleteShotSaveIfExists(saveMessage, wasSaved, editedTimeUtc))
            {
                return;
            }

            // A team save has no player. Otherwise the player is the active goalkeeper of the
            // shooting team's opponent at the time of this shot.
            var playerId = isTeamSave ? null : _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, EventTranslator.Translate(shotMessage.TeamNumber).Opponent(), shotDomainId);

            if (saveMessage == null && wasSaved == true)
            {
                // The new save is a child of the shot, credited to the opponent team, with no
                // coordinates and an undefined area. It is logged with an order offset of 1
                // relative to the shot.
                saveMessage = shotMessage.CreateChildAction(ActionType.Save, ActionSubtype.None);
                saveMessage.PlayerId = playerId;
                saveMessage.TeamNumber = shotMessage.GetOpponentTeamNumber();
                saveMessage.X = null;
                saveMessage.Y = null;
                saveMessage.Area = ActionArea.Undefined;
                LogCreatedLinkedMessage(saveMessage, orderNumberOffset: 1);
            }
            else if (saveMessage != null)
            {
                if (saveMessage.Clock != shotMessage.Clock 
                    || saveMessage.TeamNumber != shotMessage.GetOpponentTeamNumber()
                    || saveMessage.PlayerId != playerId)
                {
                    saveMessage.Clock = shotMessage.Clock;
                    saveMessage.TeamNumber = shotMessage.GetOpponentTeamNumber();
                    saveMessage.PlayerId = playerId;
                    LogEditedMessage(saveMessage, editedTimeUtc);
                }
            }
        }

        /// <summary>
        /// Returns true, after logging the deletion, only when a save exists and wasSaved is not
        /// true; a true result ends HandleShotSave.
        /// </summary>
        private bool DeleteShotSaveIfExists(ActionMessage saveMessage, bool? wasSaved, DateTime editedTimeUtc)
        {
            if (saveMessage != null)
            {
                if (wasSaved == null || wasSaved == false)
                {
                    LogDeletedMessage(saveMessage, editedTimeUtc);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Overwrites every shot field from the edit, including a clock rebuilt from phaseTime. The
        /// area is computed with the message's period data. Because SetShotOutcome runs after the
        /// GoalMouth qualifier is set, a Blocked outcome removes the zone that was just written.
        /// The save is synced against the edited message before the shot itself is logged as
        /// edited, so the save follows the new clock and team.
        /// </summary>
        public void EditShot(int shotDomainId, TimeSpan phaseTime, TeamId teamId, Location location, ShotOutcome shotOutcome, DateTime editedTimeUtc, ShotOutcomeZone? zone, bool? wasSaved, bool isTeamSave, int playerId)
        {
            var message = GetActionMessage(shotDomainId);
            message.Clock = phaseTime.ToDwhGameTime();
            message.TeamNumber = EventTranslator.Translate(teamId);
            message.SetPitchLocation(location);
            message.Area = GetActionArea(message.TeamNumber, message.Period, message.PeriodType, location);
            message.PlayerId = playerId;
            message.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, zone.HasValue ? EventTranslator.Translate(zone.Value) : null);
            SetShotOutcome(message, shotOutcome);
            HandleShotSave(shotDomainId, message, wasSaved, isTeamSave, editedTimeUtc);

            LogEditedMessage(message, editedTimeUtc);
        }

        /// <summary>
        /// Places the new shot relative to position.GameActionId and position.Order under the
        /// shot's domain key. The zone is added after the outcome is set, and a save is created
        /// only when wasSaved is true.
        /// </summary>
        public void InsertShot(int shotDomainId, GameTime gameTime, TeamId teamId, Location location, ShotOutcome shotOutcome, DateTime insertedTimeUtc, ShotOutcomeZone? zone, bool? wasSaved, bool isTeamSave, int playerId, GameActionRelativePosition position)
        {
            var message = ActionType.Shot.CreateMessage(gameTime, insertedTimeUtc, teamId);
            message.SetPitchLocation(location);
            message.Area = GetActionArea(message.TeamNumber, message.Period, message.PeriodType, location);
            SetShotOutcome(message, shotOutcome);
            message.PlayerId = playerId;

            if (zone.HasValue)
            {
                message.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(zone.Value));
            }

            LogInsertedMessage(message, insertedTimeUtc, new DomainToDwhMappingKey(shotDomainId), position.GameActionId, position.Order);

            if (wasSaved == true)
            {
                HandleShotSave(shotDomainId, message, true, isTeamSave, insertedTimeUtc);
            }
        }

        public void DeleteShot(int shotDomainId, DateTime deleteTimeUtc)
        {
            // Any linked save is deleted first, then the shot action is deleted through its domain
            // key.
            var saveMessage = _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(shotDomainId), ActionType.Save);

            if (saveMessage != null)
            {
                LogDeletedMessage(saveMessage, deleteTimeUtc);
            }

            LogDeletedAction(new DomainToDwhMappingKey(shotDomainId), deleteTimeUtc);
        }

        /// <summary>
        /// Every goal produces two messages: a successful shot keyed with
        /// CreateShotResultingGoalKey(goalDomainId), and a goal keyed with goalDomainId. Both carry
        /// the opponent of goalForTeam. The score is updated before either message is logged.
        /// </summary>
        internal void AddGoal(int goalDomainId, GameTime gameTime, DateTime actualTimeUtc, TeamId goalForTeam)
        {
            ResumeInterruptedGame(gameTime.Time, actualTimeUtc);

             TeamId shotTeam = goalForTeam.Opponent();

            var shot = ActionType.Shot.CreateMessage(gameTime, actualTimeUtc, shotTeam);
            shot.Success = true;

            UpdateScore();

            var goal = ActionType.Goal.CreateMessage(gameTime, actualTimeUtc, shotTeam);
            SetDefaultPossibleFlag(goal);

            LogCreatedMessage(shot, DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId));

            // The parent id is read from shot.Id only after the shot has been logged. The goal is
            // then logged as a linked message with offset 1.
            goal.ParentMessageId = shot.Id;
            LogCreatedLinkedMessage(goal, new DomainToDwhMappingKey(goalDomainId), 1, true);
        }

        /// <summary>
        /// The goal and its paired shot receive the same location and recomputed area. The shot is
        /// touched only if a message exists under the derived key, and it is logged before the
        /// goal.
        /// </summary>
        internal void AssignGoalPitchLocation(int goalDomainId, DateTime eventTimeUtc, Location goalLocation)
        {
            var key = new DomainToDwhMappingKey(goalDomainId);
            var goalMessage = GetActionMessage(key);
            goalMessage.SetPitchLocation(goalLocation);
            goalMessage.Area = GetActionArea(goalMessage.TeamNumber, goalMessage.Period, goalMessage.PeriodType, goalLocation);

            var shotKey = DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId);
            var shotMessage = GetActionMessage(shotKey);
            if (shotMessage != null)
            {
                shotMessage.SetPitchLocation(goalLocation);
                shotMessage.Area = GetActionArea(shotMessage.TeamNumber, shotMessage.Period, shotMessage.PeriodType, goalLocation);
                LogUpdatedMessage(shotMessage, eventTimeUtc);
            }

            LogUpdatedMessage(goalMessage, eventTimeUtc);
        }

        internal void AssignGoalScorer(int goalDomainId, DateTime eventTimeUtc, TeamId scorerTeamId, int? scorerPlayerId)
        {
            var key = new DomainToDwhMappingKey(goalDomainId);
            var goalMessage = GetActionMessage(key);

            var teamNumber = EventTranslator.Translate(scorerTeamId);
            // Own-goal status flips whenever the scoring team changes and is kept when the team
            // stays the same. For example, a goal by team 1 with subtype None reassigned to team 2
            // becomes OwnGoal, and reassigning it back gives None. A same-team reassignment of a
            // non-own-goal gives None.
            goalMessage.SubType = (teamNumber == goalMessage.TeamNumber) == (goalMessage.SubType == ActionSubtype.OwnGoal) ? ActionSubtype.OwnGoal : ActionSubtype.None;
            goalMessage.TeamNumber = teamNumber;
            goalMessage.PlayerId = scorerPlayerId;

            goalMessage.Area = GetActionArea(goalMessage.TeamNumber, goalMessage.Period, goalMessage.PeriodType, goalMessage.GetPitchLocation());

            var goalKey = DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId);

            // HandleShotResultingGoal runs as a system edit before the shot is looked up again.
            // The goal's ParentMessageId is then set from whatever shot exists under the derived
            // key, or 0 when none does.
            HandleShotResultingGoal(goalMessage, eventTimeUtc, goalKey, isSystemEdit: true);

            var shotMessage = _gameActionMessages.GetByDomainId(goalKey);

            goalMessage.ParentMessageId = shotMessage?.Id ?? 0;

            LogUpdatedMessage(goalMessage, eventTimeUtc);
        }

        /// <summary>
        /// The GoalMouth qualifier is written to the goal and, when it exists, to its paired shot,
        /// so both carry the same net section.
        /// </summary>
        internal void AssignGoalNetSection(int goalDomainId, DateTime eventTimeUtc, GoalNetSection section)
        {
            var key = new DomainToDwhMappingKey(goalDomainId);
            var goalMessage = GetActionMessage(key);
            goalMessage.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(section));

            var shotKey = DomainToDwhMappingKey.CreateShotResultingGoalKey(goalDomainId);
            var shotMessage = GetActionMessage(shotKey);
            if (shotMessage != null)
            {
                shotMessage.AddOrChangeQualifierValue(ActionQualifierName.GoalMouth, EventTranslator.Translate(section));
                LogUpdatedMessage(shotMessage, eventTimeUtc);
            }

            LogUpdatedMessage(goalMessage, eventTimeUtc);
        }

        /// <summary>
        /// Only the goal message gets the From qualifier; the paired shot is left unchanged.
        /// </summary>
        internal void AssignGoalScoringBodyPart(int goalDomainId, DateTime eventTimeUtc, GoalScoringBodyPart scoringBodyPart)
        {
            var key = new DomainToDwhMappingKey(goalDomainId);
            var goalMessage = GetActionMessage(key);
            goalMessage.AddOrChangeQualifierValue(ActionQualifierName.From, EventTranslator.Translate(scoringBodyPart));

            LogUpdatedMessage(goalMessage, eventTimeUtc);
        }
    }
}
