using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public sealed partial class ClockAggregator
{
    /// <summary>
    /// While the clock is automatic, the game clock follows the scoreboard: a start or stop on the
    /// scoreboard becomes a start or stop command, and a reading that has drifted from the known
    /// clock by more than the tolerance becomes an adjust command. Only the active fixture is
    /// followed, and only before and during the game.
    /// </summary>
    private void HandleScoreboardUpdated(object sender, ScoreboardUpdatedEventArgs<BasketballScoreboardModel> e)
    {
        var activeFixtureId = _activeFixtureProvider.FixtureId;
        if (string.IsNullOrEmpty(activeFixtureId) || e.Scoreboard is null)
            return;

        var value = GetAggregatedValues().SingleOrDefault(val => val.FixtureId == activeFixtureId);
        if (value is null || !CheckCanHandleScoreboardUpdate(value))
            return;

        Command command;
        lock (value)
        {
            if (!value.IsAutomatedClock)
                return;

            var reading = e.Scoreboard.Clock;
            TimeSpan allowedDiff;
            switch (value.MatchState)
            {
                case MatchStateDto.PreGame:
                    // A longer reading is the countdown to the game, not a game clock.
                    if (reading > TimeSpan.FromMinutes(MaxPreGameTimeMinutes))
                        return;
                    allowedDiff = TimeSpan.FromSeconds(AllowedClockDiffPregameSeconds);
                    break;
                case MatchStateDto.InGame:
                    allowedDiff = TimeSpan.FromMilliseconds(reading < TimeSpan.FromMinutes(1)
                        ? AllowedClockDiffLessThanMinuteLeftMilliseconds
                        : AllowedClockDiffMilliseconds);
                    break;
                default:
                    return;
            }

            command = CreateClockCommand(value, e.Scoreboard, SynchronizedDateTime.GetUtcNow(), allowedDiff);
        }

        if (command is not null)
            _commandSender.SendAndWait(command);
    }

    /// <summary>
    /// A change of the running state wins over a time difference; a scoreboard that does not say
    /// whether its clock runs is compared by time only.
    /// </summary>
    private static Command CreateClockCommand(ClockAggregatedValue value, BasketballScoreboardModel scoreboard, DateTime now, TimeSpan allowedDiff)
    {
        var reading = scoreboard.Clock;

        if (scoreboard.IsClockRunning == true && !value.ClockState.IsClockRunning)
            return new StartClockCommand(Guid.NewGuid(), Guid.NewGuid(), value.FixtureId, now, reading) { FromClockDevice = true };

        if (scoreboard.IsClockRunning == false && value.ClockState.IsClockRunning)
            return new StopClockCommand(Guid.NewGuid(), Guid.NewGuid(), value.FixtureId, now, reading) { FromClockDevice = true };

        if (value.IsClockSameToCurrentState(reading, now, allowedDiff))
            return null;

        return new AdjustClockCommand(Guid.NewGuid(), Guid.NewGuid(), value.FixtureId, now,
            value.GetCalculatedRemainingTime() ?? TimeSpan.Zero, reading) { FromClockDevice = true };
    }
}
