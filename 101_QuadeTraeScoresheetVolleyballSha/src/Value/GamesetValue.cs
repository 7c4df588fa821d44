/*
 * Keeps the sets of a match keyed by set number and stamps each new game action with its set clock
 * and tiebreak flag. An action appended at the end of the log gets a clock measured from its set's
 * start time, or zero if the set has no start time. An action inserted between existing ones gets
 * a clock placed between its neighbours' clocks.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public class GamesetValue
{
    private readonly SharedActionValue _sharedActionValue;

    public Dictionary<int, Gameset> Gamesets { get; set; }

    public int CurrentGamesetNumber { get; set; }

    public GamesetValue(SharedActionValue sharedActionValue)
    {
        _sharedActionValue = sharedActionValue;
        Initialize();
    }

    public void Initialize()
    {
        Gamesets = new Dictionary<int, Gameset>();
        CurrentGamesetNumber = 0;
    }

    /// <summary>
    /// Replaces any set already stored under this number and makes it the current set.
    /// </summary>
    public void AddGameset(int gamesetNumber, bool isTiebreak)
    {
        Gamesets[gamesetNumber] = new Gameset(gamesetNumber, isTiebreak);
        CurrentGamesetNumber = gamesetNumber;
    }

    public void SetGamesetInformation(GameAction gameAction, Guid? insertedAfterId)
    {
        Gameset gameset;

        // A null insertedAfterId, or insertion after the last logged action, is handled as an
        // append.
        if (insertedAfterId == null || _sharedActionValue.ActionLog.Actions.Last?.Id == insertedAfterId)
        {
            // The set must already be registered through AddGameset, or the dictionary lookup
            // throws.
            gameset = Gamesets[gameAction.GamesetNumber];
            gameAction.GamesetClock = gameset.StartTimeUtc.HasValue
                ? gameAction.Time - gameset.StartTimeUtc.Value
                : TimeSpan.Zero;
        }
        else
        {
            var previousAction = _sharedActionValue.ActionLog.Actions[insertedAfterId.Value];
            var nextAction = _sharedActionValue.ActionLog.Actions.Next(previousAction.Id);
            // An inserted action takes its set from the action it follows, not from its own
            // GamesetNumber.
            gameset = Gamesets[previousAction.GamesetNumber];

            gameAction.GamesetClock = CalculateInsertedActionClock(previousAction.GamesetClock, nextAction.GamesetClock);
        }

        gameAction.IsTiebreak = gameset.IsTiebreak;
    }

    private TimeSpan CalculateInsertedActionClock(TimeSpan previousActionClock, TimeSpan nextActionClock)
    {
        // Examples: 10 s and 0 gives 10.2 s; 10 s and 20 s gives 15 s; 0 and 20 s also takes the
        // average, giving 10 s.
        if (previousActionClock <= TimeSpan.Zero && nextActionClock <= TimeSpan.Zero)
            return TimeSpan.Zero;

        if (previousActionClock > TimeSpan.Zero && nextActionClock <= TimeSpan.Zero)
            return previousActionClock + TimeSpan.FromMilliseconds(200);

        return new TimeSpan((previousActionClock.Ticks + nextActionClock.Ticks) / 2);
    }
}
