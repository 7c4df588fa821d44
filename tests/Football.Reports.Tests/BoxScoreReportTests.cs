/*
 * Builds reports from one recorded match and checks that each comes out as a PDF. The box score is
 * generated twice: as a PDF through ReportsManager, caught from its ReportGenerated event, and as
 * HTML straight from the generator factory so its text can be searched. The theory runs each other
 * report through the ALTAVAN or the international creator, as its case chooses.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.ReportingService.Reports;
using Xunit;

namespace Football.Reports.Tests;

public class BoxScoreReportTests
{
    [Fact]
    public async Task The_box_score_of_a_recorded_match_shows_its_figures_and_is_made_into_a_pdf()
    {
        var match = new RecordedMatch();
        ReportGeneratedEventArgs generated = null;
        // Keeps the arguments of the last ReportGenerated call, which carry the PDF bytes checked
        // below.
        match.Reports.ReportGenerated += (_, e) => generated = e;

        match.Reports.GenerateBoxScorePdf(RecordedMatch.FixtureId, TimeSpan.FromMinutes(40));
        var html = await match.Factory
            .CreateBoxScoreReportGenerator(ReportSettings.BoxScore("Box score", "header", TimeSpan.FromMinutes(40)))
            .GenerateReportHtml(RecordedMatch.FixtureId);

        // A PDF starts with the ASCII bytes %PDF, so this shows wkhtmltopdf produced a real file.
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(generated.ReportBytes, 0, 4));
        // United are the away side and are listed first; both goals are Rovers', one each for 9 and 10.
        Assert.Contains("United 0, Rovers 2", html);
        Assert.Contains("<td>Rovers</td>", html);
        // The players are named "N" and "S" plus their id, so Smith, number 9, shows as S9 with
        // one goal.
        Assert.Contains("N S9 (1)", html);
        // Player 105 of United was booked 35 minutes in, which the report shows as 35:00.
        Assert.Contains("YC  - United #105 35:00", html);
    }

    /// <summary>
    /// The other reports the reporting hub asks for, each from its league's report creator
    /// (ALTAVAN or the international one), come out as PDFs.
    /// </summary>
    [Theory]
    [InlineData(false, "HalfTime")]
    [InlineData(false, "FullTime")]
    [InlineData(true, "PlayerStatistics")]
    [InlineData(false, "TacticalLineUp")]
    [InlineData(true, "SquadList")]
    [InlineData(false, "GameRoster")]
    [InlineData(true, "ShotChart")]
    [InlineData(true, "PlayByPlay")]
    [InlineData(true, "GameBook")]
    [InlineData(false, "Referee")]
    public void Each_report_of_a_recorded_match_is_made_into_a_pdf(bool altavan, string report)
    {
        // altavan picks AltavanReportCreator and false picks FootballReportCreator, each with the
        // same reports manager API.
        var match = new RecordedMatch(altavan);
        ReportGeneratedEventArgs generated = null;
        match.Reports.ReportGenerated += (_, e) => generated = e;
        var (reports, fixture, time) = (match.Reports, RecordedMatch.FixtureId, TimeSpan.FromMinutes(40));

        // Each case names one of these entries; an unknown name would throw KeyNotFoundException.
        // The tactical line-up and play-by-play take no time, and the squad list and roster are
        // for one team each.
        var jobs = new Dictionary<string, Action>
        {
            ["HalfTime"] = () => reports.GenerateHalfTimePdf(fixture, time),
            ["FullTime"] = () => reports.GenerateFullTimePdf(fixture, time),
            ["PlayerStatistics"] = () => reports.GeneratePlayerTeamStatisticsPdf(fixture, time),
            ["TacticalLineUp"] = () => reports.GenerateTacticalLineUpPdf(fixture),
            ["SquadList"] = () => reports.GenerateSquadListPdf(fixture, TeamId.TeamOne),
            ["GameRoster"] = () => reports.GenerateGameRosterPdf(fixture, TeamId.TeamTwo),
            ["ShotChart"] = () => reports.GenerateShotChartPdf(fixture, time),
            ["PlayByPlay"] = () => reports.GeneratePlayByPlayPdf(fixture),
            ["GameBook"] = () => reports.GenerateGameBookPdf(fixture, time),
            ["Referee"] = () => reports.GenerateRefereePdf(fixture, time),
        };
        jobs[report]();

        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(generated.ReportBytes, 0, 4));
    }
}
