/*
 * Keeps the live game record for one fixture: the period and clock, game start, finish and
 * abandonment, injury time, risk and capture status, ball position and goals. Each operation
 * changes state shared across the partial class (_gameClock, _gamePhaseState, _currentScore,
 * _actionLog) and then reports the change through _gameChangesNotifier, usually only when the
 * value actually differs. Deletes and edits locate their targets with FindLastContainer, so they
 * act on the latest matching container in the action log. Clock and injury updates are gated on
 * the current period from _phaseAggregator, so those calls need that aggregator to be in step with
 * the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Utils.Extensions;
using EventPhaseType = QuadeTra.LiveStats.Football.Domain.Events.Phases.PhaseType;
using Phase = QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases.Phase;
using Location = QuadeTra.LiveStats.Football.Hubs.Games.Models.Location;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Reopens the period whose end is being deleted. The phase state goes back to InProgress,
        /// and the clock is restored from the time recorded on the last PhaseEndContainer.
        /// </summary>
        internal void DeletePeriodEnd(int gameActionId, DateTime utcEventTime)
        {
            _gamePhaseState = PhaseState.InProgress;
            _gameChangesNotifier.NotifyGamePhaseChanged(_gamePhase, _gamePhaseState.Value);

            var phaseEnd = _actionLog.FindLastContainer<PhaseEndContainer>();
            // The game time and confirm action are read before DeleteGameAction runs, so the clock
            // can still be restored from the container's values afterwards.
            var gameTime = phaseEnd.GameTime;
            var nextConfirm = phaseEnd.Confirm;

            // Remove the next phase if it has been confirmed. Otherwise it will stay in the UI.
            if (nextConfirm != null)
            {
                _actionLog.RemoveGameAction(nextConfirm);
            }

            DeleteGameAction(gameActionId);

            var period = _phaseAggregator.GetCurrentPeriod(FixtureId);
            // A phase end recorded at 2700 seconds sets the clock to 45:00. The clock runs again
            // unless the current period is a penalty shootout.
            UpdateClock(utcEventTime, TimeSpan.FromSeconds(gameTime.GameTimeSeconds), !period.IsPenaltyShootout);
            // Any injury time logged for the reopened period is shown on the clock again.
            UpdateInjuryTimeOnClock();
        }
        /// <summary>
        /// Steps back to the break before the deleted period start. The period is read before the
        /// action is removed.
        /// </summary>
        internal void DeletePeriodStart(int gameActionId, DateTime utcEventTime)
        {
            var period = _phaseAggregator.GetCurrentPeriod(FixtureId);
            var isFirstPeriod = period.Id.Type == EventPhaseType.Regular && period.Id.Number == 1;
            var isFirstOvertimePeriod = period.Id.Type == EventPhaseType.ExtraTime && period.Id.Number == 1;

            // Only regular period 1 returns to HalfTime. Every other period returns to
            // QuarterTime.
            UpdateGameState(isFirstPeriod ? GameState.HalfTime : GameState.QuarterTime);
            // Only extra-time period 1 becomes ReadyForKickOff. Any other period is marked
            // Finished.
            UpdatePhaseState(isFirstOvertimePeriod ? PhaseState.ReadyForKickOff : PhaseState.Finished);

            // If there is no PhaseSetupContainer, or it has no GameTime, the clock falls back to
            // the game start's time. In that case a GameStartContainer must exist, because its
            // result is dereferenced without a check.
            var rtClockTime = _actionLog.FindLastContainer<PhaseSetupContainer>()?.GameTime?.GameTimeMilliSeconds
                              ?? _actionLog.FindLastContainer<GameStartContainer>().GameTime.GameTimeMilliSeconds; // handle case when first coin flip win team edits starting action after deleting first half setup

            var newGameTime = TimeSpan.FromMilliseconds(rtClockTime);
            // The clock is stopped at the restored time.
            UpdateClock(utcEventTime, newGameTime, false);

            RemoveNotConfirmedInjuryTimeOnClock();

            DeleteGameAction(gameActionId);
        }
        /// <summary>
        /// Undoing the finish puts the game back in progress before the finish action is removed.
        /// </summary>
        internal void DeleteGameFinish(int gameActionId)
        {
            UpdateGameState(GameState.InProgress);

            DeleteGameAction(gameActionId);
        }
        internal void AddGameKickOff(int gameActionId, GameTime gameTime)
        {
            UpdateGameState(GameState.InProgress);

            // The kicking-off team is not passed in. It comes from the team stored for the
            // kick-off phase.
            var gameKickOff = new GameStart(gameActionId, gameTime, GetTeamKickingOffOnHalfStart(gameTime.Phase));

            AddGameAction(gameKickOff);

            SetGameInProgress(gameTime.ActualTimeUtc);
        }
        /// <summary>
        /// The game state changes to Finished before the GameFinish action is logged.
        /// </summary>
        internal void FinishGame(int gameActionId, DateTime actualTimeUtc, GameTime gameTime)
        {
            UpdateGameState(GameState.Finished);

            var gameEnd = new GameFinish(gameActionId, gameTime, actualTimeUtc);
            AddGameAction(gameEnd);
        }

        internal void EditFinishGame(TimeSpan gameTime)
        {
            // This needs a GameEndContainer in the log, because the result is used without a null
            // check.
            var gameEnd = _actionLog.FindLastContainer<GameEndContainer>();
            gameEnd.UpdateFinishTime(gameTime);
            _gameChangesNotifier.NotifyContainerUpdated(gameEnd);
        }

        /// <summary>
        /// Moves the game to Completed and stamps the finalize time on the last GameEndContainer.
        /// </summary>
        internal void FinalizeGame(DateTime dateTimeUtc)
        {
            UpdateGameState(GameState.Completed);
            var gameEndContainer = _actionLog.FindLastContainer<GameEndContainer>();
            gameEndContainer.FinalizeTimeUtc = dateTimeUtc;
            _gameChangesNotifier.NotifyContainerUpdated(gameEndContainer);

            // The reported value is the total of Flags.Count over all containers. For example,
            // containers with 1, 0 and 2 flags report 3.
            Instrument.Gauge(
                "UnresolvedFlagsAfterFinalization",
                _actionLog.Sum(c => c.Flags.Count),
                new MetricContext
                {
                    { "fixture", FixtureId }
                }
            );
        }

        internal void EditKickOff(int gameActionId, TeamId teamId)
        {
            EditPhaseKickOff(gameActionId, teamId, Phase.FirstHalf);  // this implementation assumes kick-off is made at the FirstHalf phase.

            var gameKickOff = GetGameAction<GameStart>(gameActionId);
            // The team is read back from the phase setting that EditPhaseKickOff just stored, so
            // GameStart and the phase start containers show the same team.
            gameKickOff.TeamId = GetTeamKickingOffOnHalfStart(Phase.FirstHalf);
            _gameChangesNotifier.NotifyContainerUpdated(gameKickOff.Container);
        }
        internal void EditPhaseKickOff(int gameActionId, TeamId kickingOffTeam, Phase phase)
        {
            // Stores the new kicking-off team for the phase first, because the loop below derives
            // each container's team from that stored value.
            SetPhaseTeamKickingOffTeam(kickingOffTeam, phase);

            // handle the phase start containers too
            var phaseStarts = _actionLog.GetContainers<PhaseStartContainer>(phaseStart => phaseStart.Start.GameTime.Phase == phase);
            foreach (var container in phaseStarts)
            {
                container.Start.TeamId = GetTeamKickingOffOnHalfStart(container.Start.GameTime.Phase);
                _gameChangesNotifier.NotifyContainerUpdated(container);
            }
        }
        internal void AbandonGame(int gameActionId, GameTime gameTime, GameAbandonType type)
        {
            var gameAbandon = new GameAbandon(gameActionId, gameTime)
            {
                Type = type
            };

            // The abandon action is logged before the game state changes to Abandoned.
            AddGameAction(gameAbandon);
            UpdateGameState(GameState.Abandoned);
        }

        /// <summary>
        /// Replaces both capture fields and always notifies, even when nothing changed.
        /// </summary>
        public void UpdateCaptureStatus(GameTime gameTime, StatsCaptureState[] statsCaptureStates)
        {
            _statsCaptureStatus.StatsCaptureStates = statsCaptureStates;
            _statsCaptureStatus.LastUpdated = gameTime;

            _gameChangesNotifier.NotifyStatsCaptureStatusChanged(_statsCaptureStatus);
        }

        public void UpdateRiskStatus(IDictionary<TeamId, ActionRiskType[]> risks)
        {
            // VideoReview risks are skipped here. Their flag is set only through
            // ChangeVarRiskStatus.
            foreach (var riskState in _actionRiskStatus.Risks.Where(r => r.ActionRiskType != ActionRiskType.VideoReview))
            {
                SetIsRiskSignaled(riskState, risks);
            }

            _gameChangesNotifier.NotifyActionRiskStatusChanged(_actionRiskStatus);
        }

        /// <summary>
        /// Sets IsSignaled from the incoming map, using a team key chosen by risk type.
        /// </summary>
        private void SetIsRiskSignaled(ActionRiskState riskState, IDictionary<TeamId, ActionRiskType[]> risks)
        {
            // Goal risks are looked up under the opponent of the risk's team, so a home-team Goal
            // risk is signaled by an entry under the away team. Card risks are looked up under
            // TeamId.None. Every other type is looked up under its own team.
            TeamId teamId = riskState.ActionRiskType switch
            {
                ActionRiskType.Goal => riskState.TeamId.Opponent(),
                ActionRiskType.CardYellow => TeamId.None,
                ActionRiskType.CardRed => TeamId.None,
                _ => riskState.TeamId
            };

            // A missing key or a missing type both give false, so each risk the loop visits is
            // cleared unless it is present in the map.
            riskState.IsSignaled = risks.TryGetValue(teamId, out var teamRisks) && teamRisks.Contains(riskState.ActionRiskType);
        }

        /// <summary>
        /// Sets the VAR flag, type and team together and always notifies.
        /// </summary>
        public void ChangeVarRiskStatus(bool isSignaled, VarRiskType varRiskType, TeamId teamId)
        {
            _actionRiskStatus.GetVarRisk().IsSignaled = isSignaled;
            _actionRiskStatus.VarRiskStatus.VarRiskType = varRiskType;
            _actionRiskStatus.VarRiskStatus.TeamId = teamId;
            _gameChangesNotifier.NotifyActionRiskStatusChanged(_actionRiskStatus);
        }

        /// <summary>
        /// Shows injury time as unconfirmed. Nothing is written to the action log.
        /// </summary>
        internal void ChangePotentialInjuryTime(GameTime gameTime, TimeSpan injuryTime)
        {
            UpdateInjuryTime(injuryTime, gameTime.Phase, false);
        }

        internal void AddInjuryTime(int gameActionId, GameTime gameTime, TimeSpan injuryTime)
        {
            // Moves the clock to the action's game time. Passing null for isClockRunning leaves
            // the running state unchanged.
            UpdateClock(
                gameTime.ActualTimeUtc,
                gameTime.GameTimeMilliSeconds.Milliseconds(),
                isClockRunning: null
            );

            // The clock shows this injury time as confirmed only when its phase is the current one
            // and that phase is in progress. The action is logged either way.
            UpdateInjuryTime(injuryTime, gameTime.Phase, true);

            var injury = new InjuryTime(gameActionId, gameTime, injuryTime);
            AddGameAction(injury);
        }

        /// <summary>
        /// Re-applies the last logged injury time to the clock, but only when its phase number and
        /// translated type match the current period.
        /// </summary>
        internal void UpdateInjuryTimeOnClock()
        {
            var injury = _actionLog.OfType<InjuryTimeContainer>().LastOrDefault();
            var period = _phaseAggregator.GetCurrentPeriod(FixtureId);

            // When the log has no injury time, the null-propagated comparisons are false and the
            // clock is left alone.
            if (period.Id.Number == injury?.GameTime?.Phase?.Number &&
                EventTranslator.Translate(period.Id).Type == injury?.GameTime?.Phase?.Type)
            {
                if (_gameClock.InjuryTimeMilliseconds != injury.GameTime.GameTimeMilliSeconds)
                {
                    _gameClock.InjuryTimeMilliseconds = injury.InjuryTime.InjuryTimeMilliseconds;
                    _gameClock.IsInjuryTimeConfirmed = true;
                    _gameChangesNotifier.NotifyInjuryTimeUpdated(_gameClock.InjuryTimeMilliseconds.Value, _gameClock.IsInjuryTimeConfirmed);
                }
            }
        }
        
        /// <summary>
        /// Clears only unconfirmed injury time. A confirmed value stays on the clock.
        /// </summary>
        internal void RemoveNotConfirmedInjuryTimeOnClock()
        {
            if (!_gameClock.IsInjuryTimeConfirmed && _gameClock.InjuryTimeMilliseconds != null)
            {
                _gameClock.InjuryTimeMilliseconds = null;
                _gameClock.IsInjuryTimeConfirmed = false;
                _gameChangesNotifier.NotifyInjuryTimeUpdated(_gameClock.InjuryTimeMilliseconds, _gameClock.IsInjuryTimeConfirmed);
            }
        }

        internal void EditInjuryTime(int gameActionId, TimeSpan phaseTime, TimeSpan injuryTime)
        {
            // The action gets a new GameTime that keeps the original actual time and phase. Only
            // the game milliseconds change.
            UpdateGameAction<InjuryTime>(gameActionId, (injury) =>
            {
                injury.InjuryTimeMilliseconds = (int)injuryTime.TotalMilliseconds;
                injury.GameTime = new GameTime
                {
                    ActualTimeUtc = injury.GameTime.ActualTimeUtc,
                    GameTimeMilliSeconds = (int)phaseTime.TotalMilliseconds,
                    Phase = injury.GameTime.Phase
                };

                // The same guards as in UpdateInjuryTime apply, so the clock changes only when the
                // injury's phase is current and in progress.
                UpdateInjuryTime(injuryTime, injury.GameTime.Phase, true);
            });
        }

        internal void InsertInjuryTime(int gameActionId, GameTime gameTime, TimeSpan injuryTime, GameActionRelativePosition position)
        {
            UpdateInjuryTime(injuryTime, gameTime.Phase, true);

            // Insert regardless of game clock
            var injury = new InjuryTime(gameActionId, gameTime, injuryTime);
            // The position places the action relative to existing entries in the log, whatever the
            // current clock time.
            InsertGameAction(injury, position);
        }

        internal void DeleteInjuryTime(int gameActionId)
        {
            var injury = GetGameAction<InjuryTime>(gameActionId);
            DeleteInjuryTime(injury);
        }

        /// <summary>
        /// Clears the clock's injury display only. This method does not touch the action log.
        /// </summary>
        internal void DeleteInjuryTime(InjuryTime injuryTime)
        {
            var currentPhase = EventTranslator.Translate(_phaseAggregator.GetCurrentPeriod(FixtureId).Id);
            if (injuryTime.GameTime.Phase != currentPhase)
            {
                // The game clock is not at the injury phase. So do not modify the game clock.
                return;
            }

            _gameClock.InjuryTimeMilliseconds = null;
            _gameClock.IsInjuryTimeConfirmed = false;
            _gameChangesNotifier.NotifyInjuryTimeUpdated(_gameClock.InjuryTimeMilliseconds, _gameClock.IsInjuryTimeConfirmed);
        }

        /// <summary>
        /// No change is made when the injury time is null, the phase is not the current phase, or
        /// the phase is not in progress.
        /// </summary>
        private void UpdateInjuryTime(TimeSpan? newInjuryTime, Phase phaseOfInjury, bool isInjuryTimeConfirmed)
        {
            if (newInjuryTime == null || phaseOfInjury != _gamePhase || _gamePhaseState != PhaseState.InProgress)
            {
                return;
            }
            
            // For example, 3 minutes is stored as 180000 milliseconds.
            _gameClock.InjuryTimeMilliseconds = (int)newInjuryTime.Value.TotalMilliseconds;
            _gameClock.IsInjuryTimeConfirmed = isInjuryTimeConfirmed;
            _gameChangesNotifier.NotifyInjuryTimeUpdated(_gameClock.InjuryTimeMilliseconds.Value, _gameClock.IsInjuryTimeConfirmed);
        }

        /// <summary>
        /// A null argument leaves that part of the clock as it is. When both are null, the
        /// timestamp is not updated and no notification is sent.
        /// </summary>
        internal void UpdateClock(DateTime updateTimeUtc, TimeSpan? newGameTime, bool? isClockRunning = null)
        {
            var hasClockChanged = false;

            if(newGameTime != null)
            {
                // The millisecond total is cast to int, so any fractional milliseconds are
                // dropped.
                _gameClock.GameTimeMilliseconds = (int)newGameTime.Value.TotalMilliseconds;
                hasClockChanged = true;
            }
            
            if(isClockRunning != null)
            {
                _gameClock.IsRunning = isClockRunning.Value;
                hasClockChanged = true;
            }

            if (!hasClockChanged)
            {
                return;
            }
            
            _gameClock.LastUpdatedTimeStampUtc = updateTimeUtc;
            _gameChangesNotifier.NotifyClockAdjusted(_gameClock);
        }

        internal void ChangeBallPossession(TeamId newTeamInPossession)
        {
            if (newTeamInPossession == _teamInPossession)
            {
                return;
            }

            _teamInPossession = newTeamInPossession;
            _gameChangesNotifier.NotifyBallPossessionChanged(_teamInPossession);
        }

        internal void ChangeDangerZone()
        {
            // The danger zone is recomputed from the calculator for this fixture and translated to
            // the hub model before it is compared.
            var newDangerZone = EventTranslator.Translate(_dangerZoneCalculator.GetDangerZone(FixtureId));

            if (newDangerZone == _dangerZone)
            {
                return;
            }

            _dangerZone = newDangerZone;
            _gameChangesNotifier.NotifyDangerZoneChanged(newDangerZone);
        }

        internal void ChangeBallLocation(Location newLocation)
        {
            // Uses reference equality, so a different Location instance with the same values still
            // replaces the stored one and sends a notification.
            if (ReferenceEquals(_ballLocation, newLocation))
            {
                return;
            }

            _ballLocation = newLocation;
            _gameChangesNotifier.NotifyBallLocationChanged(_ballLocation);
        }
        /// <summary>
        /// Moves the ball to the given location and update the ball possession state and danger zone.
        /// </summary>
        internal void MoveBall(Location location, TeamId ballTeamInPossession)
        {
            // Each of the three steps notifies only when its own value changes.
            ChangeBallLocation(location);
            ChangeBallPossession(ballTeamInPossession);
            ChangeDangerZone();
        }

        internal void AddGoal(int gameActionId, GameTime gameTime, TeamId teamIdAwardedWithPoints)
        {
            AddGoal(gameActionId, gameTime, teamIdAwardedWithPoints, setData: null);
        }

        internal void AddGoal(int gameActionId, GameTime gameTime, TeamId teamIdAwardedWithPoints, int causedByActionId)
        {
            // Looks up the causing action before the goal is added. After the goal is added, that
            // action is marked as completed by it.
            var causedByAction = GetGameAction<GameAction>(causedByActionId);

            AddGoal(gameActionId, gameTime, teamIdAwardedWithPoints, g =>
            {
                g.CausedByAction = causedByAction;
            });

            UpdateGameActionAs<ICompletableByAction>(causedByAction, g => g.IsCompletedByAction = true);
        }

        private void AddGoal(int gameActionId, GameTime gameTime, TeamId teamIdAwardedWithPoints, Action<Goal> setData)
        {
            // The goal stores the score as it was before this goal. _currentScore is advanced only
            // after the goal is logged.
            var goal = new Goal(gameActionId, gameTime, teamIdAwardedWithPoints) {Score = _currentScore};
            setData?.Invoke(goal);
            AddGameAction(goal);

            // ChangeScore is called with the awarding team and 1. Per-player and related totals
            // are then rebuilt by RecalculateScores.
            UpdateCurrentScore(_currentScore.ChangeScore(teamIdAwardedWithPoints, 1));
            RecalculateScores();

            // A goal also marks the game as in progress at the goal's actual time, and then the
            // golden goal state is refreshed.
            SetGameInProgress(gameTime.ActualTimeUtc);

            UpdateGoldenGoalState();
        }

        /// <summary>
        /// Sends a notification only when the new score differs from the current one.
        /// </summary>
        private void UpdateCurrentScore(Score newScore)
        {
            if(_currentScore == newScore)
            {
                return;
            }
            _currentScore = newScore;
            _gameChangesNotifier.NotifyScoreChanged(_currentScore);
        }

        internal void AllocateGoalToPlayer(int gameActionId, TeamId scorerTeamId, int? scorerPlayerId)
        {
            // Scores are recalculated because the scorer change can move goal credit to another
            // player.
            UpdateGameAction<Goal>(gameActionId, g => g.UpdateScorer(scorerTeamId, scorerPlayerId));

            RecalculateScores();
        }

        /// <summary>
        /// Own goals are never credited. The count changes only when the scorer's player is found:
        /// Add gives +1, and any other action gives -1. Returns whether a player was changed.
        /// </summary>
        private bool ChangePlayerGoalsCount(Goal goal, GoalHandlingAction action)
        {
            if (goal.IsOwnGoal == false && TryGetPlayer(goal.ScorerTeamId, goal.ScorerPlayerId, out var player))
            {
                player.GoalsScored += (action == GoalHandlingAction.Add) ? 1 : -1;
                return true;
            }

            return false;
        }

        internal void AssignGoalPitchLocation(int gameActionId, Location pitchLocation)
        {
            UpdateGameAction<Goal>(gameActionId, g => g.PitchLocation = pitchLocation);
        }

        internal void AssignGoalNetSection(int gameActionId, GoalNetSection goalNetSection, Location locationWithinGoalNetSection)
        {
            UpdateGameAction<Goal>(gameActionId, g =>
            {
                g.GoalNetSection = goalNetSection;
                g.LocationWithinGoalNetSection = locationWithinGoalNetSection;
            });
        }

        internal void AssignGoalScoringBodyPart(int gameActionId, GoalScoringBodyPart goalScoringBodyPart)
        {
            UpdateGameAction<Goal>(gameActionId, g => g.ScoringBodyPart = goalScoringBodyPart);
        }

        internal void AddAssist(int goalId, TeamId? teamId, int? playerId)
        {
            UpdateGameAction<Goal>(goalId, g => g.UpdateAssist(teamId, playerId));
        }

        internal void AddSecondAssist(int goalId, int? playerId)
        {
            // Unlike AddAssist, the second assist takes no team, only a player id.
            UpdateGameAction<Goal>(goalId, g => g.UpdateSecondAssist(playerId));
        }
    }
}
