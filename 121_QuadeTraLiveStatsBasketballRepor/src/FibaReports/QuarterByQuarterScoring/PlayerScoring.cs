/*
 * Tracks one player's points for a quarter-by-quarter scoring table. AddPeriodPoints fills a
 * per-period dictionary and a running total, and GetPeriodPoints reads that dictionary back.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.QuarterByQuarterScoring;

public class PlayerScoring
{
    public bool IsCaptain => _playerData?.IsCaptain ?? false;
    public string ShirtNumber => _playerData.ShirtNumber;
    public string Position => _playerData.Position;

    public int TotalScore
    {
        get;
        private set;
    }

    private readonly Dictionary<Period, int> _scorings;
    private readonly PlayerInfoDtoV2 _playerData;

    public PlayerScoring(PlayerInfoDtoV2 playerData)
    {
        _playerData = playerData;
        _scorings = new Dictionary<Period, int>();
    }

    /// <summary>
    /// Repeated calls for one period add up, so calls with 2 and then 3 store 5. TotalScore grows
    /// on every call.
    /// </summary>
    public void AddPeriodPoints(Period period, int score)
    {
        if (_scorings.ContainsKey(period))
        {
            _scorings[period] += score;
        }
        else
        {
            _scorings.Add(period, score);
        }

        TotalScore += score;
    }

    public int GetPeriodPoints(Period period)
    {
        // Any overtime period numbered 5 or higher is read from the Period(5, true) entry. Reading
        // a period whose key was never added throws KeyNotFoundException.
        if (period.IsOvertime && period.Number >= 5)
        {
            return _scorings[new Period(5, true)];
        }

        return _scorings[period];
    }

    public string FormatPlayerName(NamesFormat nameFormat)
    {
        return _playerData.FullName(nameFormat);
    }
}
