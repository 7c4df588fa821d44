using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;

/// <summary>
/// Model for interval scoring report data
/// </summary>
public sealed class IntervalScoringModel : ReportModelBase
{
    /// <summary>
    /// Gets the short team 1 code.
    /// </summary>
    public string Team1Code { get; }

    /// <summary>
    /// Gets the short team 2 code.
    /// </summary>
    public string Team2Code { get; }

    /// <summary>
    /// Gets the interval in minutes
    /// </summary>
    public int IntervalInMinutes { get; }

    /// <summary>
    /// Gets the scores per period broken down by intervals.
    /// </summary>
    public PeriodIntervaledScoreModel[] PeriodScores { get; }

    /// <summary>
    /// Gets the initialised array of period header names for display on the report.
    /// </summary>
    public string[] PeriodHeaders
    {
        // Headers come out in the same order as PeriodScores, so columns line up with scores.
        get
        {
            return PeriodScores.Select(s => s.Header).ToArray();
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IntervalScoringModel"/> class.
    /// </summary>
    /// <param name="team1Code">Team 1 short code.</param>
    /// <param name="team2Code">Team 2 short code.</param>
    /// <param name="intervalInMinutes">Interval used to create list of scores..</param>
    /// <param name="intervalScores">List of score/period pairs.</param>
    public IntervalScoringModel(string team1Code, string team2Code, int intervalInMinutes, List<ScoreWithPeriod> intervalScores)
    {
        Team1Code = team1Code;
        Team2Code = team2Code;
        IntervalInMinutes = intervalInMinutes;

        // Groups interval scores by period label while keeping first-seen order of periods.
        var scoreDictionary = new Dictionary<string, PeriodIntervaledScoreModel>();
        var team1Score = 0;
        var team2Score = 0;

        // Input must be in game order, since each entry holds points scored in that interval only.
        foreach (var s in intervalScores)
        {
            // Totals are running, so entries (2-0),(3-5) store 2-0 then 5-5, not the interval
            // points.
            team1Score += s.Team1Score;
            team2Score += s.Team2Score;
            // Periods whose labels match share one column group.
            var key = s.Period.ToPeriodString();
            if (!scoreDictionary.TryGetValue(key, out var periodIntervaledModel))
            {
                periodIntervaledModel = new PeriodIntervaledScoreModel(key);
                scoreDictionary.Add(key, periodIntervaledModel);
            }

            periodIntervaledModel.Team1Scores.Add(team1Score);
            periodIntervaledModel.Team2Scores.Add(team2Score);
        }

        PeriodScores = scoreDictionary.Values.ToArray();
    }
}

/// <summary>
/// Running team scores at each interval end within one period; both lists grow together.
/// </summary>
public sealed class PeriodIntervaledScoreModel(string header)
{
    public string Header { get; } = header;
    public List<int> Team1Scores { get; } = new();
    public List<int> Team2Scores { get; } = new();
}
