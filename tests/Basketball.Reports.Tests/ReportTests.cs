/*
 * Prints the FIBA and ALTAVAN reports from a small recorded game and checks the figures behind
 * them. Recorded builds a Reports, starts period 1 and publishes a home three, a home
 * substitution, a made visitors' two and a missed visitors' three. Each test then adds what it
 * needs and calls a generator on the Reports creator or on the game's services. Printed reports
 * are checked by opening their bytes with PdfSharp and counting pages. Box score, plus-minus, team
 * records and scoresheet fouls are checked by value.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.GameBook;
using QuadeTra.LiveStats.Basketball.ReportingService.Exceptions;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;
using QuadeTra.LiveStats.DataContracts;
using PdfSharp.Pdf.IO;
using Xunit;
using FibaBoxScoreContext = QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore.BoxScoreReportContext;

namespace Basketball.Reports.Tests;

public class ReportTests
{
    /// <summary>
    /// The base context for reports that need only the fixture, the name format and the language.
    /// Player evaluation adds a time range to it through a with expression.
    /// </summary>
    private static ReportContext Context() => new() { FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English };

    /// <summary>
    /// Lists every player of both teams, 1 to 6 and 11 to 16, so the shot reports cover the whole
    /// roster.
    /// </summary>
    private static ShotReportContext Shots(ShotReportType type) => new()
    {
        FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English, Type = type,
        TeamOnePlayerIds = [1, 2, 3, 4, 5, 6], TeamTwoPlayerIds = [11, 12, 13, 14, 15, 16]
    };

    /// <summary>
    /// A full filter, so no kind of action is left out of the play-by-play.
    /// </summary>
    private static PlayByPlayReportContext PlayByPlay() => new()
    {
        FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English, Filter = PlayByPlayFilterModel.Full()
    };

    private static RotationsReportContext Rotations(RotationsReportType type) => new()
    {
        FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English, Type = type
    };

    /// <summary>
    /// Period 1 from ten minutes left down to zero. This is the whole first period, where every
    /// recorded action falls.
    /// </summary>
    private static readonly MatchTimeRange FirstPeriod = new() { From = new PeriodTime(1, false, TimeSpan.FromMinutes(10)), To = new PeriodTime(1, false, TimeSpan.Zero) };

    /// <summary>A three by player 1, player 5 out for player 6, then a two for the visitors.</summary>
    private static Reports Recorded(bool altavan = false)
    {
        var reports = new Reports(altavan);
        reports.Game.StartPeriod(1);
        // Home three at 9 minutes left by player 1, while player 5 is still on court.
        reports.Game.FieldGoal(1, TeamIdDto.Team1, 1, true, ScoringPointsDto.Three, 9);
        // At 8 minutes left, player 5 goes out for player 6.
        reports.Game.Substitution(8);
        // Visitors' two at 7 minutes left, with player 6 on court instead of player 5.
        reports.Game.FieldGoal(4, TeamIdDto.Team2, 11, true, ScoringPointsDto.Two, 7);
        // A missed visitors' three at 6 minutes left adds an attempt but no points.
        reports.Game.FieldGoal(5, TeamIdDto.Team2, 12, false, ScoringPointsDto.Three, 6);
        return reports;
    }

    /// <summary>
    /// Throws if the bytes are not a PDF that PdfSharp can parse, so each page check also checks
    /// the format.
    /// </summary>
    private static int Pages(Report report) => PdfReader.Open(new MemoryStream(report.Bytes), PdfDocumentOpenMode.Import).PageCount;

    [Fact]
    public void The_box_score_report_adds_up_the_recorded_shots_and_is_printed_to_pdf()
    {
        var reports = Recorded();

        var report = reports.Creator.GenerateBoxScoreReport(new FibaBoxScoreContext
        {
            FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English, Type = BoxScoreType.Fiba
        });

        // Read from the service directly, not from the printed PDF.
        var boxScore = reports.Game.BoxScore.GetBoxScore(Game.FixtureId);
        // 3 home points come from the three and 2 visitor points from the made two. The visitors
        // show 2 attempts because the missed three still counts as one.
        Assert.Equal((3, 2, 2), (boxScore.Team1BoxScore.Points, boxScore.Team2BoxScore.Points, boxScore.Team2BoxScore.FieldGoals.AttemptedShotsCount));
        Assert.Equal(ReportType.FibaBoxScore, report.Type);
        Assert.True(Pages(report) >= 1);
    }

    /// <summary>Each FIBA report the ruleset offers has its own generator and view.</summary>
    [Theory]
    [InlineData("play-by-play")]
    [InlineData("quarter-by-quarter")]
    [InlineData("scoresheet")]
    [InlineData("shot chart")]
    [InlineData("shot areas")]
    [InlineData("player evaluation")]
    [InlineData("start list")]
    [InlineData("rotations")]
    [InlineData("line-up analysis")]
    [InlineData("player plus/minus")]
    public void Each_FIBA_report_is_printed_from_the_recorded_game(string name)
    {
        var creator = Recorded().Creator;

        // The last arm catches every name not matched above, so the player plus/minus case falls
        // through to it.
        var report = name switch
        {
            "play-by-play" => creator.GeneratePlayByPlayReport(PlayByPlay()),
            "quarter-by-quarter" => creator.GenerateQuarterByQuarterReport(Context()),
            "scoresheet" => creator.GenerateScoresheetReport(new ScoresheetReportContext { FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English }),
            "shot chart" => creator.GenerateShotChartReport(Shots(ShotReportType.ShotChart)),
            "shot areas" => creator.GenerateShotAreasReport(Shots(ShotReportType.ShotAreas)),
            "player evaluation" => creator.GeneratePlayerEvaluationReport(Context() with { TimeRange = FirstPeriod }),
            "start list" => creator.GenerateStartListReport(Context()),
            "rotations" => creator.GenerateRotationsReport(Rotations(RotationsReportType.Rotations)),
            "line-up analysis" => creator.GenerateRotationsReport(Rotations(RotationsReportType.LineUp)),
            _ => creator.GeneratePlayerPlusMinusReport(Context())
        };

        Assert.True(Pages(report) >= 1);
    }

    [Theory]
    [InlineData("box score")]
    [InlineData("play-by-play")]
    [InlineData("shot chart")]
    [InlineData("rotations")]
    [InlineData("player plus/minus")]
    [InlineData("game book")]
    public void Each_ALTAVAN_report_is_printed_from_the_recorded_game(string name)
    {
        // The same four shots as the FIBA game, but read through the ALTAVAN ruleset and
        // generators.
        var reports = Recorded(altavan: true);
        // The game book has a box score and a play-by-play for each of the four periods.
        for (var period = 2; period <= 4; period++)
        {
            // Started for every report, not only the game book, so each report sees the same
            // four-period game. Every shot stays in period 1.
            reports.Game.StartPeriod(period);
        }

        // Needed because the game book is refused for a game that is not finished, as the next
        // test shows.
        reports.Game.Complete();
        var creator = reports.Creator;

        var report = name switch
        {
            "box score" => creator.GenerateAltavanBoxScoreReport(new BoxScoreReportContext { FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English }),
            "play-by-play" => creator.GenerateAltavanPlayByPlayReport(PlayByPlay()),
            "shot chart" => creator.GenerateAltavanShotChartReport(Shots(ShotReportType.AltavanShotChart)),
            "rotations" => creator.GenerateAltavanRotationsReport(Rotations(RotationsReportType.Rotations)),
            "player plus/minus" => creator.GenerateAltavanPlayerPlusMinusReport(Context()),
            _ => creator.GenerateAltavanGameBookReport(new GameBookReportContext
            {
                FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English,
                AdditionalReportTypes = [ReportType.AltavanLineUpAnalysis], Filter = PlayByPlayFilterModel.Full()
            })
        };

        // The game book must run to at least three pages; every other report needs at least one.
        Assert.True(Pages(report) >= (name == "game book" ? 3 : 1));
    }

    [Fact]
    public void The_game_book_is_refused_until_the_game_is_finished()
    {
        // Never completed, unlike the game in the previous test.
        var creator = Recorded(altavan: true).Creator;

        Assert.Throws<GameNotFinishedException>(() => creator.GenerateAltavanGameBookReport(new GameBookReportContext
        {
            FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local, Language = LanguageDto.English,
            AdditionalReportTypes = [], Filter = PlayByPlayFilterModel.Full()
        }));
    }

    /// <summary>
    /// Player 5 was on court for the home three and off it for the visitors' two; player 6 the
    /// other way round. Off-court figures are the team totals less the on-court ones.
    /// </summary>
    [Fact]
    public void Plus_minus_splits_the_score_by_whether_the_player_was_on_court()
    {
        var reports = Recorded();
        var game = reports.Game;

        // Built directly on the game's services and the Reports engine, so the report body can be
        // read as HTML text rather than as a PDF.
        var html = new PlayerPlusMinusGeneratorHelper(Game.FixtureId, game.Score, game.PlayersOnCourt, game.BoxScore, game.GameAggregator,
            reports.Engine, NamesFormat.Local, false).GenerateReportBodyHtml(FirstPeriod);

        // In the local format the name reads as the first name, then the surname.
        Assert.Contains("<td>5</td><td>P Player5</td>", html);
        // The cells read for-against with the difference in brackets: 3-0 (3) on court and 0-2
        // (-2) off court. The two cells before them may hold anything.
        Assert.Matches(@"Player5</td>\s*<td>[^<]*</td><td>[^<]*</td>\s*<td>3-0 \(3\)</td><td>0-2 \(-2\)</td>", html);
        // The mirror of player 5. The missed visitors' three changes neither figure.
        Assert.Matches(@"Player6</td>\s*<td>[^<]*</td><td>[^<]*</td>\s*<td>0-2 \(-2\)</td><td>3-0 \(3\)</td>", html);
    }

    /// <summary>Records move on by this game only once it is completed and shown in full.</summary>
    [Fact]
    public void The_ALTAVAN_box_score_adds_the_result_to_the_team_records_once_the_game_is_completed()
    {
        var game = Recorded(altavan: true).Game;
        // The same provider is read twice, before and after completion, so the completion events
        // are the only change between the two calls.
        var provider = new AltavanBoxScoreDataProvider(game.GameAggregator, game.Score, game.BoxScore);

        var running = provider.GetReportData(Game.FixtureId, null, NamesFormat.Local);
        game.Complete();
        var completed = provider.GetReportData(Game.FixtureId, null, NamesFormat.Local);

        Assert.False(running.ShowTeamRecord);
        Assert.True(completed.ShowTeamRecord);
        // The 3-2 result gives the home team a 1-0 record.
        Assert.Equal((1, 0), (completed.Team1Details.Wins, completed.Team1Details.Losses));
        // And gives the visitors 0-1.
        Assert.Equal((0, 1), (completed.Team2Details.Wins, completed.Team2Details.Losses));
    }

    /// <summary>
    /// Each foul fills the player's next box with its letter; once the game is over the boxes he
    /// did not use are crossed out, and so are the team-foul boxes of the period.
    /// </summary>
    [Fact]
    public void The_scoresheet_marks_each_foul_and_crosses_out_the_unused_boxes_when_the_game_ends()
    {
        var reports = Recorded();
        // Player 2 of team one gets a personal foul and then a technical foul, under action ids 6
        // and 7, after the shots' 1, 4 and 5.
        reports.Game.Foul(6, TeamIdDto.Team1, 2, ActionSubtypeDto.Personal);
        reports.Game.Foul(7, TeamIdDto.Team1, 2, ActionSubtypeDto.Technical);
        reports.Game.Complete();

        // The game serves as the ruleset provider and supplies a fresh foul tracker.
        var sheet = new ScoresheetService(reports.Game.GameAggregator, reports.Game, reports.Game.FoulTracker())
            .GetScoresheetModel(new ScoresheetContext { FixtureId = Game.FixtureId, NamesFormat = NamesFormat.Local });

        // The shirt number is the string "2" that Game.Team set for player 2.
        var fouls = sheet.HomeTeam.Players.Single(p => p.ShirtNumber == "2").Fouls;
        // Five boxes: the letters P and T in foul order, then three empty ones.
        Assert.Equal(["P", "T", "", "", ""], fouls.Select(f => f.GetLetters()));
        Assert.Equal([false, false, true, true, true], fouls.Select(f => f.IsCrossedOut));
        // Two team-foul boxes of period 1 stay open, one for each foul; the rest are crossed out.
        Assert.Equal(2, sheet.HomeTeam.TeamFoulsInfo.FirstPeriod.Count(f => !f.IsCrossedOut));
    }
}
