/*
 * Builds the final-score line from both teams and their scores; the base time is always
 * TimeSpan.Zero because no clock value is passed in.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class GameEndAction : PlayByPlayAction
{
    private readonly Team homeTeam;
    private readonly Team awayTeam;
    private readonly int homeScore;
    private readonly int awayScore;

    public GameEndAction(Team homeTeam, int homeScore, Team awayTeam, int awayScore)
        : base(TimeSpan.Zero)
    {
        this.homeTeam = homeTeam;
        this.awayTeam = awayTeam;
        this.homeScore = homeScore;
        this.awayScore = awayScore;
    }

    public override string GetFormattedMessage()
    {
        // Away team comes first: home A with 2 and away B with 1 prints "B 1, A 2", with no
        // trailing period.
        return $"{awayTeam.Name} {awayScore}, {homeTeam.Name} {homeScore}";
    }
}
