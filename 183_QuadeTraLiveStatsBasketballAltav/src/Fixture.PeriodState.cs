/*
 * Moves the fixture from period to period. Each period is set up as Pending with a stopped clock,
 * becomes Started, then Ended when finished, and the next period can be set up only once the
 * current one is Confirmed. SetupNextPeriod publishes the setup, refreshes timeout counts and,
 * except for a regular first period, gives the ball to the team the possession arrow points at.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal partial class Fixture
    {
        private void RegisterPeriodStateHandlers()
        {
            EventDispatcher.Register<PeriodSetupEvent>(this, OnPeriodSetup);
            EventDispatcher.Register<PeriodStartedEvent>(this, OnPeriodStarted);
            EventDispatcher.Register<PeriodFinishedEvent>(this, OnPeriodFinished);
            EventDispatcher.Register<PeriodConfirmedEvent>(this, OnPeriodConfirmed);
        }

        public void SetupNextPeriod()
        {
            CheckGameIsInGameState();

            if (currentPeriodState != PeriodState.Confirmed)
            {
                EnumExtensions.Throw(ErrorCode.CannotSetupNextPeriodUnlessCurrentPeriodIsConfirmed,
                    Resources.CannotSetupNextPeriodUnlessCurrentPeriodIsConfirmed);
            }

            // gameRules decides the next period's number, length and overtime flag.
            var nextPeriod = gameRules.GetNextPeriod(currentPeriod);

            PublishEvent(new PeriodSetupEvent(Id, DateTime.UtcNow, nextPeriod.FromDomain()));

            PublishAvailableTimeoutsCount();

            // A regular period 1 does not take possession from the arrow.
            if (nextPeriod.Number == 1 && !nextPeriod.IsOvertime)
            {
                return;
            }

            // Possession goes to the arrow's team at the full length of the new period.
            ChangeBallPossession(possessionArrow, new ClockTime(nextPeriod.Length, DateTime.UtcNow));
        }

        private void OnPeriodSetup(PeriodSetupEvent @event)
        {
            currentPeriod = @event.Period.ToDomain();
            currentPeriodState = PeriodState.Pending;

            // The clock is reset, stopped, at the full period length.
            gameClock = new ClockState(DateTime.UtcNow, @event.Period.Length, false);

            // Timeouts are reset to the allowed count only when the rules say so for this period.
            if (gameRules.ShouldClearTimeouts(currentPeriod))
            {
                var allowedTimeouts = gameRules.GetNumberOfAllowedTimeouts(currentPeriod);

                team1.ResetTimeouts(allowedTimeouts);
                team2.ResetTimeouts(allowedTimeouts);
            }
        }

        private void OnPeriodStarted(PeriodStartedEvent @event)
        {
            currentPeriod = @event.Period.ToDomain();
            currentPeriodState = PeriodState.Started;

            // Except in the game's first period, fast-break tracking restarts at the full period
            // length for the team that has the ball.
            if (!currentPeriod.IsFirstGamePeriod)
            {
                fastBreakStart = currentPeriod.Length;
                fastBreakTeamId = ballPossession;
            }
        }

        public void FinishCurrentPeriod()
        {
            CheckPeriodIsInProgress();
            var period = new PeriodInfo(currentPeriod.Number, currentPeriod.Length, currentPeriod.IsOvertime);
            PublishEvent(new PeriodFinishedEvent(Id, DateTime.UtcNow, period));
        }

        private void OnPeriodFinished(PeriodFinishedEvent @event)
        {
            currentPeriod = @event.Period.ToDomain();
            currentPeriodState = PeriodState.Ended;

            // The clock state is dropped once the period ends.
            gameClock = gameClock.Drop();
        }
    }
}
