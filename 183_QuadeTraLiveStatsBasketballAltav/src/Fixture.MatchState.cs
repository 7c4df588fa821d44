/*
 * Runs a fixture's lifecycle, from pregame and the opening jump ball through in-game play to
 * finished, completed, cancelled or rescheduled. Public command methods check MatchState and other
 * preconditions and then publish events. The private ApplyEvent overloads, registered with
 * EventDispatcher in RegisterMatchStateHandlers, change the shared state: MatchState, the game
 * clock, the match delay and the jump-ball players. Commands must come in order: StartPregame,
 * then an optional DelayMatch, then SetupJumpBall and RegisterJumpBall, and then
 * RegisterJumpBallRecovery or EditJumpBall. The initial jump ball is stored as a game action whose
 * Won and Lost parts are filled in later by recovery, or rebuilt by an edit.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal partial class Fixture
    {
        /// <summary>
        /// Binds eleven match-state event types to their ApplyEvent overloads on this instance.
        /// </summary>
        private void RegisterMatchStateHandlers()
        {
            EventDispatcher.Register<PregameStartedEvent>(this, ApplyEvent);
            EventDispatcher.Register<PlayersForJumpBallSelectedEvent>(this, ApplyEvent);
            EventDispatcher.Register<JumpBallRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<JumpBallRecoveredEvent>(this, ApplyEvent);
            EventDispatcher.Register<JumpBallEditedEvent>(this, ApplyEvent);
            EventDispatcher.Register<MatchDelayedEvent>(this, ApplyEvent);
            EventDispatcher.Register<MatchDelayCanceledEvent>(this, ApplyEvent);
            EventDispatcher.Register<MatchStartedEvent>(this, ApplyEvent);
            EventDispatcher.Register<MatchFinishedEvent>(this, ApplyEvent);
            EventDispatcher.Register<MatchCompletedEvent>(this, ApplyEvent);
            EventDispatcher.Register<MatchCancelledEvent>(this, ApplyEvent);
        }

        /// <summary>
        /// Records only the jump ball's id and time; Won and Lost stay empty until a
        /// JumpBallRecoveredEvent fills them.
        /// </summary>
        private void ApplyEvent(JumpBallRegisteredEvent @event)
        {
            var initialJumpBall = new InitialJumpBall(
                @event.GameActionId,
                @event.GameTime.ToDomain());
            AddGameAction(initialJumpBall);
        }

        public void StartPregame()
        {
            // Pregame can start only from the default MatchState, so a second call, or a call
            // after the match has moved on, is rejected.
            if (MatchState != default(MatchState))
            {
                EnumExtensions.Throw(ErrorCode.CannotStartPregameInCurrentState,
                    string.Format(Resources.CannotStartPregameInCurrentState, MatchState));
            }

            CheckIsGameSetupCompleted();

            PublishEvent(new PregameStartedEvent(Id, DateTime.UtcNow));

            // If a period is already set up, the first-period setup below is skipped, so that
            // period and its timeouts are not replaced.
            if (currentPeriod != null)
            {
                return;
            }

            // Period 1 uses the rules' period length and is not overtime; OnPeriodSetup may also
            // reset each team's timeouts for it.
            var firstPeriod = new PeriodInfo(1, gameRules.PeriodLength, false);
            PublishEvent(new PeriodSetupEvent(Id, DateTime.UtcNow, firstPeriod));
            PublishAvailableTimeoutsCount();
        }

        private void ApplyEvent(PregameStartedEvent @event)
        {
            MatchState = MatchState.PreGame;
            // The clock starts stopped, with zero time, and is stamped with the event's time.
            gameClock = new ClockState(@event.UtcEventTime, TimeSpan.Zero, false);
        }

        public void DelayMatch(TimeSpan delay, MatchStartDelayReason delayReason)
        {
            if (MatchState != MatchState.PreGame)
            {
                EnumExtensions.Throw(ErrorCode.CannotDelayGameInCurrentState,
                    string.Format(Resources.CannotDelayGameInCurrentState, MatchState));
            }

            // The reason and the sign of the delay must agree. Early needs a negative delay, while
            // PreviousGame and TeamLate need a positive one. For example, Early with +10 minutes
            // is rejected here. Other reasons are not checked by sign.
            if ((delayReason == MatchStartDelayReason.Early && delay > TimeSpan.Zero)
                || (delayReason.In(MatchStartDelayReason.PreviousGame, MatchStartDelayReason.TeamLate)
                    && delay < TimeSpan.Zero))
            {
                throw EnumExtensions.Exception(ErrorCode.DelayTypeAndDelayPeriodAreMutuallyExclusive,
                    Resources.DelayTypeAndDelayPeriodAreMutuallyExclusive);
            }

            // A zero delay is rejected under the same error code, whatever the reason.
            if (delay == TimeSpan.Zero)
            {
                throw EnumExtensions.Exception(ErrorCode.DelayTypeAndDelayPeriodAreMutuallyExclusive,
                    Resources.DelayTypeAndDelayPeriodAreMutuallyExclusive);
            }

            PublishEvent(new MatchDelayedEvent(Id, DateTime.UtcNow, delay, delayReason));
        }

        private void ApplyEvent(MatchDelayedEvent @event)
        {
            // matchDelay keeps only the latest delay, which CancelDelayMatch later reverses; the
            // start time moves by that delay, e.g. +15 minutes moves a 19:00 start to 19:15.
            matchDelay = @event.Delay;
            gameDetails = gameDetails.ShiftStartTime(matchDelay);
        }

        public void CancelDelayMatch()
        {
            if (MatchState != MatchState.PreGame)
            {
                EnumExtensions.Throw(ErrorCode.CannotCancelDelayInCurrentState,
                    string.Format(Resources.CannotCancelDelayInCurrentState, MatchState));
            }

            // With no stored delay there is nothing to undo, so no event is published.
            if (matchDelay == TimeSpan.Zero)
            {
                return;
            }

            PublishEvent(new MatchDelayCanceledEvent(Id, DateTime.UtcNow));
        }

        private void ApplyEvent(MatchDelayCanceledEvent @event)
        {
            // The start time must be shifted back before matchDelay is cleared; in the reverse
            // order it would shift by zero.
            gameDetails = gameDetails.ShiftStartTime(-matchDelay);
            matchDelay = TimeSpan.Zero;
        }

        public void SetupJumpBall(int team1PlayerId, int team2PlayerId)
        {
            if (MatchState != MatchState.PreGame)
            {
                EnumExtensions.Throw(
                    ErrorCode.CannotSetupJumpBallNotInPregame,
                    Resources.CannotSetupJumpBallNotInPregame);
            }

            // Both teams must have their starting fives on court, and each chosen player must be
            // active on his own team.
            team1.EnsureStartingFivesOnCount();
            team2.EnsureStartingFivesOnCount();

            team1.CheckPlayerIsActive(team1PlayerId);
            team2.CheckPlayerIsActive(team2PlayerId);

            PublishEvent(new PlayersForJumpBallSelectedEvent(Id, DateTime.UtcNow, team1PlayerId, team2PlayerId));
        }

        private void ApplyEvent(PlayersForJumpBallSelectedEvent @event)
        {
            // RegisterJumpBall requires both of these ids, and the JumpBallWon and JumpBallLost
            // actions take their players from them.
            GetTeam(TeamId.Team1).JumpBallPlayerId = @event.Team1PlayerId;
            GetTeam(TeamId.Team2).JumpBallPlayerId = @event.Team2PlayerId;
        }

        public void RegisterJumpBall(DateTime actualTimeUtc)
        {
            if (MatchState != MatchState.PreGame)
            {
                EnumExtensions.Throw(ErrorCode.CannotStartGameUnlessInPregameState,
                      Resources.CannotStartGameUnlessInPregameState);
            }

            // SetupJumpBall must have run before this point.
            if (!team1.JumpBallPlayerId.HasValue || !team2.JumpBallPlayerId.HasValue)
            {
                EnumExtensions.Throw(ErrorCode.CannotStartGameBeforeJumballPlayersAreSet,
                      Resources.CannotStartGameBeforeJumballPlayersAreSet);
            }

            // Built from the current period and its full length plus the caller's time;
            // currentPeriod is the one set up during StartPregame.
            var gameTime = new GameActionTimeInfo(currentPeriod.FromDomain(), currentPeriod.Length, actualTimeUtc);

            // The clock is stopped at zero before the match is marked started, then restarted at
            // the same actual time with the full period length.
            StopClock(actualTimeUtc, TimeSpan.Zero);

            PublishEvent(new MatchStartedEvent(Id));

            StartClock(actualTimeUtc, currentPeriod.Length);

            // NextActionNo supplies the jump ball's game action id.
            PublishEvent(new JumpBallRegisteredEvent(Id, NextActionNo(), gameTime));
        }

        /// <summary>
        /// Records the winning team, points the possession arrow at the winner's opponent and then
        /// recomputes ball possession.
        /// </summary>
        public void RegisterJumpBallRecovery(ClockTime clockTime, TeamId winnerTeamId)
        {
            CheckCanRegisterGameActions();
            var winnerTeam = RecoverJumpBall(clockTime, winnerTeamId);
            PublishEvent(new PossessionArrowChangedEvent(
                Id, clockTime.ActualTimeUtc, clockTime.GameTime, winnerTeam.Opponent.Id));
            ReCalculatePossession();
        }

        private Team RecoverJumpBall(ClockTime clockTime, TeamId winnerTeamId)
        {
            // Uses the first InitialJumpBall; LINQ First throws InvalidOperationException if none
            // has been registered yet.
            var initialJumpBall = gameActions.OfType<InitialJumpBall>().First();
            var winnerTeam = GetTeam(winnerTeamId);

            var gameTime = new GameActionTimeInfo(currentPeriod.FromDomain(), clockTime);

            // Two consecutive action numbers are reserved, the first for the won action and the
            // second for the lost action.
            var jumpBallWonId = NextActionNo();
            var jumpBallLostId = NextActionNo();

            PublishEvent(new JumpBallRecoveredEvent(
                Id,
                initialJumpBall.Id,
                gameTime,
                jumpBallWonId,
                jumpBallLostId,
                winnerTeam.Id));
            return winnerTeam;
        }

        private void ApplyEvent(JumpBallRecoveredEvent @event)
        {
            var initialJumpBall = GetGameAction<InitialJumpBall>(@event.GameActionId);
            var gameTime = @event.GameTime.ToDomain();

            // These locals are the winner and the loser, and they hide the team1 and team2 fields
            // within this method.
            var team1 = GetTeam(@event.WinnerTeamId);
            var team2 = team1.Opponent;

            initialJumpBall.Won = new JumpBallWon(
                @event.JumpBallWonId,
                initialJumpBall,
                gameTime,
                team1,
                team1.JumpBallPlayerId);

            initialJumpBall.Lost = new JumpBallLost(
                @event.JumpBallLostId,
                initialJumpBall,
                gameTime,
                team2,
                team2.JumpBallPlayerId);

            AddGameAction(initialJumpBall.Won);
            AddGameAction(initialJumpBall.Lost);
        }

        /// <summary>
        /// If the jump ball was never recovered, this takes the recovery path at the jump ball's
        /// original time; otherwise it publishes an edit only when the players or the winner
        /// differ.
        /// </summary>
        public void EditJumpBall(int initialJumpballId, int team1PlayerId, int team2PlayerId, TeamId winnerTeamId)
        {
            var initialJumpball = GetGameAction<InitialJumpBall>(initialJumpballId);

            team1.CheckPlayerIsActive(team1PlayerId);
            team2.CheckPlayerIsActive(team2PlayerId);

            if (initialJumpball.Won == null)
            {
                // Reuses the jump ball's original in-game and actual times, so the Won and Lost
                // actions carry the same time as the jump ball.
                RecoverJumpBall(
                    new ClockTime(initialJumpball.GameTime.InGameTime, initialJumpball.GameTime.ActualTimeUtc),
                    winnerTeamId);

                SwapPossessionArrowAfterJumpBallEdit(winnerTeamId);
                ReCalculatePossessionAfterJumpBallEdit(initialJumpball);

                return;
            }

            // Nothing is published when both players and the winner match their current values.
            if (!(team1PlayerId == team1.JumpBallPlayerId
                  && team2PlayerId == team2.JumpBallPlayerId
                  && winnerTeamId == initialJumpball.Won.Team.Id))
            {
                // Read before publishing, because the edit handler rebuilds Won with the new
                // winner's team.
                var oldWinner = initialJumpball.Won.Team.Id;

                PublishEvent(new JumpBallEditedEvent(
                    Id,
                    initialJumpball.Id,
                    team1PlayerId,
                    team2PlayerId,
                    winnerTeamId));

                if (oldWinner != winnerTeamId)
                {
                    SwapPossessionArrowAfterJumpBallEdit(winnerTeamId);
                }

                ReCalculatePossessionAfterJumpBallEdit(initialJumpball);
            }
        }

        private void ReCalculatePossessionAfterJumpBallEdit(InitialJumpBall jumpBall)
        {
            // Possession is recomputed only in period 1, once it has started or ended, and only
            // while the jump ball is still the last primary game action.
            if (currentPeriod.Number == 1
                && currentPeriodState.In(PeriodState.Started, PeriodState.Ended)
                && gameActions.LastPrimary.Id == jumpBall.Id)
            {
                ReCalculatePossession();
            }
        }

        private void SwapPossessionArrowAfterJumpBallEdit(TeamId winnerTeamId)
        {
            // The arrow moves only in period 1, started or ended, and only while no
            // JumpBallSituation has been recorded; e.g. if the winner is Team1, the arrow goes to
            // Team2.
            if (currentPeriod.Number == 1
                && currentPeriodState.In(PeriodState.Started, PeriodState.Ended)
                && !gameActions.OfType<JumpBallSituation>().Any())
            {
                var possessionArrowTeamId = winnerTeamId == TeamId.Team1 ? TeamId.Team2 : TeamId.Team1;
                // Stamped with the current wall-clock time and the rules' full period length as
                // game time.
                PublishEvent(new PossessionArrowChangedEvent(
                   Id, DateTime.UtcNow, gameRules.PeriodLength, possessionArrowTeamId));
            }
        }

        private void ApplyEvent(JumpBallEditedEvent @event)
        {
            var winner = GetTeam(@event.WinnerTeamId);
            var loser = winner.Opponent;

            // Player ids are stored first, so the rebuilt Won and Lost actions below read the new
            // ids through JumpBallPlayerId.
            team1.JumpBallPlayerId = @event.Team1PlayerId;
            team2.JumpBallPlayerId = @event.Team2PlayerId;

            var initialJumpBall = GetGameAction<InitialJumpBall>(@event.GameActionId);

            // The existing action ids and game times are kept; only the teams and the players
            // change.
            initialJumpBall.Won = new JumpBallWon(
                initialJumpBall.Won.Id, initialJumpBall, initialJumpBall.Won.GameTime, winner, winner.JumpBallPlayerId);

            initialJumpBall.Lost = new JumpBallLost(
                initialJumpBall.Lost.Id, initialJumpBall, initialJumpBall.Lost.GameTime, loser, loser.JumpBallPlayerId);
        }

        private void ApplyEvent(MatchStartedEvent @event)
        {
            MatchState = MatchState.InGame;
        }

        public void InterruptMatch(TimeSpan periodClockTime, TimeSpan delay, MatchInterruptionReason reason)
        {
            // The delay must be strictly positive.
            Guard.ArgumentGreaterThan(delay, TimeSpan.Zero, nameof(delay));

            if (MatchState != MatchState.InGame)
            {
                EnumExtensions.Throw(ErrorCode.CannotInterruptGameWhichIsNotInProgress,
                    Resources.CannotInterruptGameWhichIsNotInProgress);
            }

            // An interruption is allowed only while the game clock is stopped.
            if (gameClock.IsRunning)
            {
                EnumExtensions.Throw(ErrorCode.CannotInterruptGameWhileGameClockIsRunning,
                    Resources.CannotInterruptGameWhichIsNotInProgress);
            }

            PublishEvent(new MatchInterruptedEvent(Id, DateTime.UtcNow, periodClockTime, delay, reason));
        }

        public void FinishMatch()
        {
            if (MatchState != MatchState.InGame)
            {
                EnumExtensions.Throw(ErrorCode.CannotFinishGameWhichIsNotInProgress,
                    Resources.CannotFinishGameWhichIsNotInProgress);
            }

            PublishEvent(new MatchFinishedEvent(Id, DateTime.UtcNow));
        }

        private void ApplyEvent(MatchFinishedEvent obj)
        {
            MatchState = MatchState.Finished;
        }

        public void ProtestMatchResult()
        {
            // Only a Finished match can be protested; Completed, Cancelled and every earlier state
            // each report their own error code.
            switch (MatchState)
            {
                case MatchState.Completed:
                    EnumExtensions.Throw(ErrorCode.CannotProtestGameResultAfterItWasOfficiallyConfirmed,
                            Resources.CannotProtestGameResultAfterItWasOfficiallyConfirmed);
                    break;
                case MatchState.Cancelled:
                    EnumExtensions.Throw(ErrorCode.CannotProtestGameResultSinceGameWasCancelled,
                            Resources.CannotProtestGameResultSinceGameWasCancelled);
                    break;
                case MatchState.Finished:
                    break;
                default:
                    EnumExtensions.Throw(ErrorCode.CannotProtestGameResultUntilGameIsFinished,
                            Resources.CannotProtestGameResultUntilGameIsFinished);
                    break;
            }

            PublishEvent(new MatchResultProtestedEvent(Id, DateTime.UtcNow));
        }

        public void CompleteMatch()
        {
            // Completion follows the same rule as a protest: only from Finished, with a separate
            // error for Completed, for Cancelled and for any earlier state.
            switch (MatchState)
            {
                case MatchState.Completed:
                    EnumExtensions.Throw(ErrorCode.CannotCompleteGameWhichIsAlreadyCompleted,
                        Resources.CannotCompleteGameWhichIsAlreadyCompleted);
                    break;
                case MatchState.Cancelled:
                    EnumExtensions.Throw(ErrorCode.CannotCompleteGameWhichWasCancelled,
                        Resources.CannotCompleteGameWhichWasCancelled);
                    break;
                case MatchState.Finished:
                    break;
                default:
                    EnumExtensions.Throw(ErrorCode.CannotCompleteGameWhichIsNotFinished,
                        Resources.CannotCompleteGameWhichIsNotFinished);
                    break;
            }

            PublishEvent(new MatchCompletedEvent(Id, DateTime.UtcNow));
        }

        private void ApplyEvent(MatchCompletedEvent obj)
        {
            MatchState = MatchState.Completed;
        }

        public void CancelMatch()
        {
            // Only a match in progress can be cancelled.
            if (MatchState != MatchState.InGame)
            {
                EnumExtensions.Throw(ErrorCode.CannotCancelGameNotInProgress, Resources.CannotCancelGameNotInProgress);
            }

            PublishEvent(new MatchCancelledEvent(Id, DateTime.UtcNow));
        }

        private void ApplyEvent(MatchCancelledEvent @event)
        {
            MatchState = MatchState.Cancelled;
        }

        public void RescheduleMatch()
        {
            // Only a cancelled match can be rescheduled.
            if (MatchState != MatchState.Cancelled)
            {
                EnumExtensions.Throw(ErrorCode.CannotRescheduleGameUnlessItIsCancelled,
                    Resources.CannotRescheduleGameUnlessItIsCancelled);
            }

            PublishEvent(new MatchRescheduledEvent(Id, DateTime.UtcNow));
        }
    }
}
