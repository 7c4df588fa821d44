/*
 * Extends the accumulated lineup statistics with the period and clock text that a rotation spans.
 * An instance is built with the game rules and the latest known period, and filled by AddStats.
 * Then SetGameTime stores the interval bounds. The four text properties turn those bounds into
 * period labels and clock strings, and fall back to defaults when a bound is missing.
 */
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class RotationStatistics : RotationStatisticsBase
{
    private TimeSpan _periodLength;
    /// <summary>
    /// Acts as the end period for an interval with no end. The helper passes the period of the
    /// latest known game time.
    /// </summary>
    private readonly Period _lastPeriod;
    /// <summary>
    /// A null value means the rotation has no recorded start. The text properties then show period
    /// "1" and the full period length.
    /// </summary>
    private GameTime? _from;
    private GameTime? _to;

    public TimeSpan FromMatchTime { get; private set; }

    public RotationStatistics(GameRulesInfoDto gameRules, Period lastPeriod)
    {
        _periodLength = gameRules.PeriodLength;
        _lastPeriod = lastPeriod;
    }

    public void SetGameTime(GameTime? fromTime, GameTime? toTime, GameTime latestKnownGameTime)
    {
        // The start bound is replaced on every call, even with null. The end bound is only
        // assigned in the branches below.
        _from = fromTime;

        if (toTime is not null)
        {
            _to = toTime;
        }
        else if (latestKnownGameTime.PeriodTime.Time == TimeSpan.Zero && latestKnownGameTime.PeriodTime.Period.Equals(_lastPeriod))
        {
            _to = latestKnownGameTime;
        }

        // With no start, the match-time offset is zero.
        FromMatchTime = _from is null ? TimeSpan.Zero : _from.MatchTime;
    }

    public string FromPeriod => _from is null ? "1" : GetPeriodString(_from.PeriodTime.Period);

    public string ToPeriod => _to is null ? GetPeriodString(_lastPeriod) : GetPeriodString(_to.PeriodTime.Period);

    /// <summary>
    /// With no start, the full period length is shown as the start clock. A start whose period
    /// clock is missing gives a null string.
    /// </summary>
    public string FromTime => _from is null ? _periodLength.ToGameTimeString() : _from.PeriodTime.Time?.ToGameTimeString();

    public string ToTime => _to is null ? "-" : _to.PeriodTime.Time?.ToGameTimeString();
        
    private string GetPeriodString(Period period)
    {
        // Regular periods show just the number, so period 3 gives "3". Overtime periods get the
        // localized abbreviation first, so overtime 1 gives that abbreviation followed by "1".
        var periodString = period.Number.ToString();
        if (period.IsOvertime)
        {
            return Resources.OvertimePeriodAbbreviation + periodString;
        }

        return periodString;
    }
}
