/*
 * Keeps running team scores and a snapshot of the game clock, and builds the action messages that
 * the rest of MatchValue emits. Scorer totals points per game action, so a scoring action can
 * later be withdrawn. ClockState projects the remaining game time from its snapshot. The period
 * and in-game time helpers stamp the current period onto a time record. The CreateActionMessage
 * overloads all funnel into one builder that sets the current UTC time, a zero shot clock, the
 * current shooting sides and, when given, the team number; the inserted and linked variants then
 * adjust sides, order number or times from another message.
 */
using System.Runtime.CompilerServices;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;
using ActionMessage = QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts.ActionMessage;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

public sealed partial class MatchValue : AggregatedValueBase
{
    private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(MatchValue));

    private static readonly TimeSpan _minimumInterruptionTimeSpan = 5.Minutes();

    private static readonly IdMessageBase[] _noMessages = Wrap();

    private static readonly ActionQualifier[] _freeThrowQualifiers =
        [
            ActionQualifier.FreeThrow1,
            ActionQualifier.FreeThrow2,
            ActionQualifier.FreeThrow3
        ];

    /// <summary>
    /// Points are keyed by game action id rather than just summed, so a shot can be taken back by
    /// id. Adding an id that is already present makes Dictionary.Add throw. Removing an unknown id
    /// changes nothing.
    /// </summary>
    private class Scorer
    {
        private readonly Dictionary<int, int> _scoredPoints = new();
        public int CurrentScore { get; private set; }

        public void Reset()
        {
            _scoredPoints.Clear();
            CurrentScore = 0;
        }

        public void AddShot(int gameActionId, int points = 1)
        {
            _scoredPoints.Add(gameActionId, points);
            Recalculate();
        }

        public void RemoveShot(int gameActionId)
        {
            if (_scoredPoints.Remove(gameActionId))
            {
                Recalculate();
            }
        }

        /// <summary>
        /// The score is recomputed from every stored shot. For example, entries 10→2 and 11→3 give
        /// 5, and after RemoveShot(10) the score is 3.
        /// </summary>
        private void Recalculate()
        {
            CurrentScore = _scoredPoints.Values.Sum();
        }
    }

    /// <summary>
    /// An immutable snapshot of the clock: the remaining time as seen at a wall-clock stamp, and
    /// whether the clock was running then.
    /// </summary>
    private class ClockState
    {
        private readonly DateTime _timeStamp;
        private readonly TimeSpan? _remainingTime;
        private readonly bool _isRunning;

        public TimeSpan? RemainingTime => _remainingTime;

        private ClockState(DateTime clockTimeStamp, TimeSpan? clockRemainingTime, bool clockIsRunning)
        {
            _timeStamp = clockTimeStamp;
            _remainingTime = clockRemainingTime;
            _isRunning = clockIsRunning;
        }

        public static ClockState FromDto(ClockStateDto dto) => new ClockState(
            dto.TimeStampUtc,
            dto.RemainingTime,
            dto.IsRunning);

        /// <summary>
        /// isRunning defaults to false, so a snapshot built from an action's time does not count
        /// down unless the caller says the clock is running.
        /// </summary>
        public static ClockState FromGameActionTimeInfo(GameActionTimeInfoDto actionTime, bool isRunning = false) => new ClockState(
            actionTime.ActualTimeUtc,
            actionTime.GameTime,
            isRunning);

        /// <summary>
        /// A stopped clock returns the stored value as it is. A running clock loses the wall time
        /// elapsed since the stamp and is clamped at zero. For example, 5:00 remaining stamped at
        /// 12:00:00 gives 3:30 when asked at 12:01:30, and 0 when asked at 12:06:00. A null
        /// remaining time stays null.
        /// </summary>
        public TimeSpan? GetRemainingTimeAt(DateTime actualTimeUtc)
        {
            if (!_isRunning)
            {
                return _remainingTime;
            }

            var timePassed = actualTimeUtc - _timeStamp;
            var remaining = _remainingTime - timePassed;
            return remaining < TimeSpan.Zero ? TimeSpan.Zero : remaining;
        }
    }

    /// <summary>
    /// The clock counts down, so a period starts at its full length. _currentPeriod must be set;
    /// the null-forgiving operator only silences the compiler.
    /// </summary>
    private GameActionTimeInfoDto GetPeriodStartTime(DateTime timeStampUtc)
    {
        return new GameActionTimeInfoDto
               {
                   Period = _currentPeriod,
                   GameTime = _currentPeriod!.Length,
                   ActualTimeUtc = timeStampUtc
               };
    }

    /// <summary>
    /// At the end of a period the game clock reads zero.
    /// </summary>
    private GameActionTimeInfoDto GetPeriodEndTime(DateTime timeStampUtc)
    {
        return new GameActionTimeInfoDto
               {
                   Period = _currentPeriod, 
                   GameTime = TimeSpan.Zero,
                   ActualTimeUtc = timeStampUtc
               };
    }

    private GameActionTimeInfoDto GetInGameTime(ClockStateDto clockStateDto)
    {
        return GetInGameTime(clockStateDto.TimeStampUtc, clockStateDto.RemainingTime);
    }

    private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc, TimeSpan? gameClockTime)
    {
        return new GameActionTimeInfoDto
               {
                   Period = _currentPeriod,
                   ActualTimeUtc = timeStampUtc,
                   GameTime = gameClockTime,
               };
    }

    /// <summary>
    /// Uses the stored clock's remaining time as is, without projecting it to timeStampUtc the way
    /// GetRemainingTimeAt would.
    /// </summary>
    private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc)
    {
        return new GameActionTimeInfoDto
               {
                   Period = _currentPeriod,
                   GameTime = _clockState.RemainingTime,
                   ActualTimeUtc = timeStampUtc
               };
    }

    private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, ActionType actionType)
    {
        return CreateActionMessage(gameTime, actionType, ActionSubtype.None);
    }

    private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, ActionType actionType, TeamIdDto teamId, bool succeeded = true)
    {
        return CreateActionMessage(gameTime, actionType, ActionSubtype.None, teamId, succeeded);
    }

    private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, ActionType actionType, ActionSubtype subType, TeamIdDto teamId = TeamIdDto.Unspecified, bool succeeded = true)
    {
        ActionMessage msg = CreateActionMessage(actionType, subType, teamId, succeeded);
        msg.SetGameTime(gameTime);

        return msg;
    }

    /// <summary>
    /// Every message built here gets a zero shot clock and the provider's current UTC time, not the
    /// event's time. The team number is resolved through GetTeam only when a team is specified;
    /// otherwise it is left unset.
    /// </summary>
    private ActionMessage CreateActionMessage(ActionType actionType, ActionSubtype subType = ActionSubtype.None, TeamIdDto teamId = TeamIdDto.Unspecified, bool succeeded = true)
    {
        var msg = new ActionMessage
                  {
                      ActionType = actionType,
                      SubType = subType,
                      ShotClock = TimeSpan.Zero.ToDwhGameTime(),
                      IsSuccessful = succeeded,
                      TimeActualUtc = _timeProvider.UtcNow()
                  };

        msg.SetShootingSides(_team1ShootingSide, _team2ShootingSide);

        if (teamId != TeamIdDto.Unspecified)
        {
            msg.TeamNumber = GetTeam(teamId).TeamNumber;
        }

        return msg;
    }

    /// <summary>
    /// When the referenced action is found, its shooting sides replace the current ones, so the
    /// inserted action matches its neighbour. Here the team number is the enum's integer value,
    /// overwriting the number that the GetTeam lookup set.
    /// </summary>
    private ActionMessage CreateInsertedActionMessage(ActionType actionType, GameActionTimeInfoDto gameTime, TeamIdDto teamId, int relativeToActionId, bool succeeded = true)
    {
        ActionMessage msg = CreateActionMessage(gameTime, actionType, ActionSubtype.None, teamId, succeeded);

        ActionMessage? relativeToMsg = GetActionMessage(relativeToActionId);
        if (relativeToMsg != null)
        {
            msg.SetShootingSides(relativeToMsg.Team1ShootingSide, relativeToMsg.Team2ShootingSide);
        }

        if (teamId != TeamIdDto.Unspecified)
        {
            msg.TeamNumber = (int)teamId;
        }

        return msg;
    }

    /// <summary>
    /// Copies the parent's period, clocks and actual time, so the linked action sits at the same
    /// moment. The order number is the parent's plus the shift, so parent 40 with the default shift
    /// gives 41. InsertedUtc is carried over only when the parent was inserted. Shooting sides come
    /// from the current state, not from the parent.
    /// </summary>
    private ActionMessage CreateLinkedActionMessage(ActionMessage parent, ActionType actionType, int orderNumberShift = 1)
    {
        var msg = new ActionMessage
                  {
                      ActionType = actionType,
                      PreviousActionId = parent.Id,
                      PeriodType = parent.PeriodType,
                      Period = parent.Period,
                      TimeActualUtc = parent.TimeActualUtc,
                      ShotClock = parent.ShotClock,
                      Clock = parent.Clock,
                      IsSuccessful = true,
                      OrderNumber = parent.OrderNumber + orderNumberShift
                  };

        msg.SetShootingSides(_team1ShootingSide, _team2ShootingSide);

        if (parent.WasInserted)
        {
            msg.InsertedUtc = parent.InsertedUtc;
        }

        return msg;
    }

    /// <summary>
    /// Unlike the overload above, this one takes its game time from the argument, stamps the
    /// current UTC time and a zero shot clock, and does not copy InsertedUtc.
    /// </summary>
    private ActionMessage CreateLinkedActionMessage(ActionMessage parent, ActionType actionType, GameActionTimeInfoDto gameTime, int orderNumberShift = 1)
    {
        ActionMessage msg = new()
                            {
                                ActionType = actionType,
                                PreviousActionId = parent.Id,
                                ShotClock = TimeSpan.Zero.ToDwhGameTime(),
                                IsSuccessful = true,
                                OrderNumber = parent.OrderNumber + orderNumberShift,
                                TimeActualUtc = _timeProvider.UtcNow()
                            };

        msg.SetShootingSides(_team1ShootingSide, _team2ShootingSide);
        msg.SetGameTime(gameTime);
        return msg;
    }

    /// <summary>
    /// Row n holds the subtypes for a sequence of n free throws, in shooting order.
    /// </summary>
    private static readonly ActionSubtype[][] _freeThrowTypeIndex =
        [
            [ActionSubtype.FirstOf1],
            [ActionSubtype.FirstOf2, ActionSubtype.SecondOf2],
            [ActionSubtype.FirstOf3, ActionSubtype.SecondOf3, ActionSubtype.ThirdOf3]
        ];

    /// <summary>
    /// Both arguments are 1-based; the guards reject a length outside 1–3 and a number outside 1 to
    /// the length. For example, (2, 3) reads row 2, index 1, which is SecondOf3.
    /// </summary>
    private static ActionSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
    {
        Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
        Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

        return _freeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
    }
}
