/*
 * Extension helpers over the basketball data contracts. They flip a team id to its opponent, turn
 * a period plus its remaining clock into elapsed match time, and order game-action times. They
 * also read a license option by its C# property name, and fall back to a fresh correlation id when
 * an event carries none.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Reflection;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

public static class Extensions
{
    public static Guid GetCorrelationId(this Event @event)
    {
        // A new Guid is made on every call when Metadata or its id is missing, so repeated calls
        // on such an event return different ids.
        return @event.Metadata?.CorrelationId ?? Guid.NewGuid();
    }

    /// <summary>
    /// Only Team1 and Team2 have an opponent; Unspecified and any other value throw
    /// ArgumentException.
    /// </summary>
    public static TeamIdDto Opponent(this TeamIdDto teamId)
    {
        return teamId switch
        {
            TeamIdDto.Team1 => TeamIdDto.Team2,
            TeamIdDto.Team2 => TeamIdDto.Team1,
            TeamIdDto.Unspecified => throw new ArgumentException("Team not specified."),
            _ => throw new ArgumentException($"Unexpected team ID encoutered: {teamId}."),
        };
    }

    public static TimeSpan MatchLinearTime(
        this GameActionTimeInfoDto gameActionTime,
        GameRulesInfoDto gameRules)
    {
        return MatchLinearTime(
            gameActionTime.Period.Number,
            gameActionTime.Period.IsOvertime,
            gameActionTime.GameTime,
            gameRules);
    }

    /// <summary>
    /// Elapsed time from game start, treating time as the clock left in the period. Example with 4
    /// periods of 10 min: period 3 with 4 min left gives 2×10 + (10−4) = 26 min. With 5-minute
    /// overtime, overtime 2 with 1 min left gives 40 + 5 + 4 = 49 min. A null time adds nothing,
    /// giving the start of that period.
    /// </summary>
    public static TimeSpan MatchLinearTime(
        int periodNumber,
        bool isOvertime,
        TimeSpan? time,
        GameRulesInfoDto gameRules)
    {
        double result;
        if (isOvertime)
        {
            // Overtime begins after all regular periods, and overtime period numbers are counted
            // from 1 within overtime.
            result = gameRules.PeriodLength.TotalMilliseconds * gameRules.NumberOfPeriods;
            result += gameRules.OverTimePeriodLength.TotalMilliseconds * (periodNumber - 1);
            result += (gameRules.OverTimePeriodLength.TotalMilliseconds - time?.TotalMilliseconds) ?? 0;
        }
        else
        {
            result = gameRules.PeriodLength.TotalMilliseconds * (periodNumber - 1);
            result += (gameRules.PeriodLength.TotalMilliseconds - time?.TotalMilliseconds) ?? 0;
        }

        return TimeSpan.FromMilliseconds(result);
    }

    public static TimeSpan PeriodLength(this GameRulesInfoDto gameRules,
        bool isOvertime)
    {
        return isOvertime ? gameRules.OverTimePeriodLength : gameRules.PeriodLength;
    }

    /// <summary>
    /// Orders two action times chronologically and returns raw differences rather than just −1, 0
    /// or 1. Null sorts first, regular periods come before overtime, and then the lower period
    /// number comes first. Within one period, more clock left means earlier, and a missing clock on
    /// either side makes the two equal.
    /// </summary>
    public static int Compare(this GameActionTimeInfoDto x, GameActionTimeInfoDto y)
    {
        if (ReferenceEquals(x, y))
        {
            return 0;
        }

        if (x is null)
        {
            return -1;
        }

        if (y is null)
        {
            return 1;
        }

        if (x.Period.IsOvertime != y.Period.IsOvertime)
        {
            return !x.Period.IsOvertime ? -1 : 1;
        }

        var periodDiff = x.Period.Number - y.Period.Number;
        if (periodDiff != 0)
        {
            return periodDiff;
        }

        if (!x.GameTime.HasValue || !y.GameTime.HasValue)
        {
            return 0;
        }

        // The clock counts down, so y − x is negative when x has more time left. For example, x at
        // 8:00 and y at 5:00 gives −180000 ms, placing x first.
        var gameTimeDiff = (int)(y.GameTime.Value.TotalMilliseconds - x.GameTime.Value.TotalMilliseconds);
        if (gameTimeDiff != 0)
        {
            return gameTimeDiff;
        }

        return 0;
    }

    /// <summary>
    /// Reads the value of a License Option on the DTO using its property name.
    /// If the DTO is null, returns false.
    /// </summary>
    /// <param name="dto">The DTO to read it from.</param>
    /// <param name="propertyName">The C# property name of the License Option.</param>
    /// <returns>The license option value.</returns>
    public static bool Option(this LicenseOptionsDto dto, string propertyName)
    {
        if (dto == null)
        {
            return false;
        }

        // The property is found by exact C# name via reflection, and its value is cast to bool, so
        // the name must match a bool property on the runtime type.
        var prop = dto.GetType().GetRuntimeProperty(propertyName);
        return (bool)prop!.GetValue(dto)!;
    }

    /// <summary>
    /// True for a fixture key issued by the data warehouse (the live-stream key format); games
    /// created locally have other ids.
    /// </summary>
    public static bool IsDwhFixtureKey(this string fixtureId) => FixtureKeyHelper.MatchesLiveStreamKeyFormat(fixtureId);
}
