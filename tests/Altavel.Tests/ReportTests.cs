/*
 * Generates every ALTAVEL report from one small recorded game and reads the PDF text back to check
 * it. The constructor wires the read-model aggregators to the game's stream, with the score and
 * on-court aggregators shared by the box score, the play-by-play and the reports manager. It then
 * publishes licence and team info, sets the game up and records four field goals. Generated
 * reports arrive through the ReportGenerated event and are collected for the assertions. Text
 * flattens a PDF to words so that assertions match row text whatever the layout.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Configuration;
using UglyToad.PdfPig;
using Xunit;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace Altavel.Tests;

/// <summary>
/// The ALTAVEL reports manager over the read models of one recorded game, as the desktop joins them;
/// the PDFs come from wkhtmltopdf on this machine.
/// </summary>
public sealed class ReportTests : IPdfGeneratorToolProvider, IDisposable
{
    /// <summary>
    /// Unique temporary directory per test instance; it holds the SQLite database and is passed to
    /// the configuration manager, and Dispose removes it with its contents.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("altavel-reports-").FullName;
    private readonly AltavelGame _game = new();
    private readonly ReportsManager _reports;
    private readonly Repository _repository;
    /// <summary>
    /// Filled by the ReportGenerated handler; tests use Assert.Single to require exactly one report
    /// per call.
    /// </summary>
    private readonly List<ReportGeneratedEventArgs> _generated = [];

    public ReportTests()
    {
        // The same score and on-court instances feed the box score, the play-by-play and the
        // manager itself.
        var score = new ScoreReadModelAggregator(_game.Stream);
        var onCourt = new PlayersOnCourtReadModelAggregator(_game.Stream);
        var repository = _repository = new Repository(Path.Combine(_folder, "local.sqlite"));
        // The global reports language is English; the language test relies on it as the last
        // fallback.
        _reports = new ReportsManager(new BoxScoreReadModelAggregator(_game.Stream, score, onCourt), new PlayByPlayReadModelAggregator(_game.Stream, onCourt),
            score, onCourt, new GameDetailsReadModelAggregator(_game.Stream),
            new GlobalConfigurationManager(_folder, new GlobalConfiguration { ReportsLanguage = LanguageDto.English }),
            new PrintManager(repository), this, repository);
        _reports.ReportGenerated += (_, e) => _generated.Add(e);

        // Licence options switch efficiency on before the game is set up; the team names and short
        // codes are what the report assertions look for.
        _game.Publish(new LicenseOptionsSetEventDto { Options = new LicenseOptionsDto { ShowEfficiency = true } });
        _game.Publish(new TeamGeneralInfoUpdatedEventDto { TeamId = TeamIdDto.Team1, TeamInfo = new TeamGeneralInfoDto { Name = "Vilnius Hawks", ShortCode = "VIL" } });
        _game.Publish(new TeamGeneralInfoUpdatedEventDto { TeamId = TeamIdDto.Team2, TeamInfo = new TeamGeneralInfoDto { Name = "Kaunas Owls", ShortCode = "KAU" } });
        _game.SetUp();
        // Home scores 3 (player 1) and 2 (player 2) for 5; away scores 2 (player 11) and misses a
        // three (player 12), so away finishes with 2 points from 1 of 2 field goals.
        FieldGoal(1, TeamIdDto.Team1, 1, true, ScoringPointsDto.Three);
        FieldGoal(2, TeamIdDto.Team2, 11, true, ScoringPointsDto.Two);
        FieldGoal(3, TeamIdDto.Team1, 2, true, ScoringPointsDto.Two);
        FieldGoal(4, TeamIdDto.Team2, 12, false, ScoringPointsDto.Three);
    }

    /// <summary>
    /// Returns the tool's bare name rather than a full path.
    /// </summary>
    public string GetPdfGeneratorToolPath() => "wkhtmltopdf";

    public void Dispose() => Directory.Delete(_folder, true);

    private void FieldGoal(int id, TeamIdDto team, int player, bool made, ScoringPointsDto points)
    {
        // Each shot is a registration followed by an allocation with the same GameActionId; game
        // time is AltavelGame.At(1, 9 - id), so id 1 gives At(1, 8) and id 4 gives At(1, 5).
        _game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = id, GameTime = AltavelGame.At(1, 9 - id), TeamId = team, Succeeded = made,
            Location = new CourtLocationInfoDto { X = 30, Y = 40, Area = CourtAreaDto.OutsideCenter, Points = points }
        });
        _game.Publish(new FieldGoalAllocatedToPlayerEventDto { GameActionId = id, PlayerId = player });
    }

    private static string Text(byte[] pdf)
    {
        using var document = PdfDocument.Open(pdf);
        // Words are joined with single spaces within and across pages, so an assertion can match a
        // table row as one spaced string.
        return string.Join(" ", document.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
    }

    [Fact]
    public void BoxScoreOfTheRecordedGameIsPrintedToPdf()
    {
        _reports.CreateBoxScorePdf(AltavelGame.FixtureId, LanguageDto.English, NamesFormat.Local, null, BoxScoreType.Standard);

        var report = Assert.Single(_generated);
        // Every PDF starts with the %PDF header, so the first four bytes show the output is a PDF.
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(report.ReportBytes, 0, 4));
        var text = Text(report.ReportBytes);
        Assert.Contains("Vilnius Hawks (VIL) 5 ", text);
        Assert.Contains("Kaunas Owls (KAU) 2 ", text);
        // Player 1's row shows 3 points from one made three in one attempt, and no twos attempted.
        Assert.Contains("*1 N1 S1 05:00 3 1/1 100 0/0 0 1/1 100", text);
        // Matches the away totals: 2 points, 1 of 2 field goals (50), 1 of 1 twos (100) and 0 of 1
        // threes (0); the home totals would start with 5.
        Assert.Contains("Totals 2 1/2 50 1/1 100 0/1 0", text);
    }

    /// <summary>Each other report the desktop offers has its own generator and view.</summary>
    [Theory]
    [InlineData("advanced box score"), InlineData("altavel box score"), InlineData("play-by-play"), InlineData("quarter by quarter"), InlineData("scoresheet")]
    [InlineData("shot chart"), InlineData("shot areas"), InlineData("start list"), InlineData("evaluation"), InlineData("plus-minus"), InlineData("line-ups"), InlineData("rotations")]
    public void EachReportOfTheRecordedGameIsPrintedToPdf(string report)
    {
        const string id = AltavelGame.FixtureId;
        const NamesFormat local = NamesFormat.Local;
        // Player ids given to the shot reports: 1-6 for team one and 11-16 for team two.
        int[] team1 = [1, 2, 3, 4, 5, 6], team2 = [11, 12, 13, 14, 15, 16];
        // Maps each case name to its report call; the discard arm covers "rotations".
        Action create = report switch
        {
            "advanced box score" => () => _reports.CreateBoxScorePdf(id, null, local, null, BoxScoreType.Advanced),
            "altavel box score" => () => _reports.CreateBoxScorePdf(id, null, local, null, BoxScoreType.Altavel),
            "play-by-play" => () => _reports.CreatePlayByPlayPdf(id, null, local, null, false),
            "quarter by quarter" => () => _reports.CreateQuarterByQuarterPdf(id, null, local, null),
            "scoresheet" => () => _reports.CreateScoresheetPdf(id, LanguageDto.English, local),
            "shot chart" => () => _reports.CreateShotChartPdf(id, null, local, null, team1, team2, true, true, true, true),
            "shot areas" => () => _reports.CreateShotAreasPdf(id, null, local, null, team1, team2, true, true, true, true),
            "start list" => () => _reports.CreateStartListPdf(id, null, local),
            "evaluation" => () => _reports.CreatePlayerEvaluationPdf(id, null, local, new MatchTimeRange { From = new PeriodTime(1, false, TimeSpan.FromMinutes(10)), To = new PeriodTime(1, false, TimeSpan.Zero) }),
            "plus-minus" => () => _reports.CreatePlayerPlusMinusPdf(id, null, local),
            "line-ups" => () => _reports.CreateLineUpAnalysisPdf(id, null, local),
            _ => () => _reports.CreateRotationsSummaryPdf(id, null, local)
        };

        create();

        // The regex is satisfied by either the away team's name or its short code.
        Assert.Matches("Kaunas Owls|KAU", Text(Assert.Single(_generated).ReportBytes));
    }

    [Fact]
    public void ReportLanguageIsTheRequestedOneElseTheFixturePrintLanguageElseTheGlobalOne()
    {
        // With no language requested and no fixture settings stored, the global English setting is
        // used.
        Assert.Equal(LanguageDto.English, _reports.DetermineReportsLanguage(null, AltavelGame.FixtureId));

        // Fixture settings use the ALTAVEL contracts' LanguageDto, while the manager answers with
        // the shared contracts' LanguageDto; the value must still come through as
        // PortugueseBrazil.
        _repository.StoreFixturePrintSettings(AltavelGame.FixtureId, new FixturePrintAndReportSettings
        {
            DefaultPrintSettings = new PrintSettings { Language = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.LanguageDto.PortugueseBrazil }
        });

        Assert.Equal(LanguageDto.PortugueseBrazil, _reports.DetermineReportsLanguage(null, AltavelGame.FixtureId));
        // An explicitly requested language wins over the stored fixture setting.
        Assert.Equal(LanguageDto.Arabic, _reports.DetermineReportsLanguage(LanguageDto.Arabic, AltavelGame.FixtureId));
    }

    [Fact]
    public void QuarterByQuarterFromSecondToThirdOvertimeListsJustThoseOvertimes()
    {
        // From overtime 2 to overtime 3 the sequence holds only those two overtimes, with no
        // regulation quarters before them.
        var periods = QuadeTra.LiveStats.Basketball.Altavel.ReportingService.QuarterByQuarterScoring.QuarterByQuarterModel
            .GeneratePeriodSequence(new Period(2, true), new Period(3, true), 4);

        Assert.Equal(new[] { (2, true), (3, true) }, periods.Select(p => (p.Number, p.IsOvertime)));
    }
}
