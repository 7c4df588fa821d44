/*
 * Assembles the reporting stack around one test Game: a RazorLight engine, a
 * ReportsGeneratorFactory fed with the game's box score, play-by-play, score, players on court,
 * aggregator and a scoresheet service, and a ReportsCreator over that factory. The instance also
 * acts as its own print-settings, setup-data and PDF-tool provider, and it answers null to every
 * settings or setup lookup.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging.Abstractions;
using RazorLight;

namespace Basketball.Reports.Tests;

/// <summary>
/// The report generators and creator over a recorded game, built as the desktop program's
/// reporting module builds them; PDFs come from wkhtmltopdf on this machine's PATH.
/// </summary>
internal sealed class Reports : IPrintSettingsProvider, ISetupDataProvider, IPdfGeneratorToolProvider
{
    public Game Game { get; }

    public IReportsCreator Creator { get; }

    public ReportsGeneratorFactory Factory { get; }

    public IRazorLightEngine Engine { get; }

    public Reports(bool altavan = false)
    {
        // Built first because every later step reads its parts; the altavan flag goes nowhere
        // else.
        Game = new Game(altavan);
        // Templates resolve against resources embedded beside ReportGeneratorBase, and compiled
        // templates stay cached in memory for this engine's life.
        Engine = new RazorLightEngineBuilder()
            .SetOperatingAssembly(typeof(ReportGeneratorBase).Assembly)
            .UseEmbeddedResourcesProject(typeof(ReportGeneratorBase))
            .ExcludeAssemblies("System.Formats.Nrbf")
            .UseMemoryCachingProvider()
            .Build();
        // This object is passed three times, twice to the factory directly and once inside
        // ReportPdfGenerator, covering the three provider interfaces it implements.
        Factory = new ReportsGeneratorFactory(NullLogger<ReportsGeneratorFactory>.Instance, Game.BoxScore, Game.PlayByPlay, Game.Score,
            Game.PlayersOnCourt, new ScoresheetService(Game.GameAggregator, Game, Game.FoulTracker()), Game.GameAggregator, this,
            new ReportPdfGenerator(this), Engine, Game, this, new ReportFontsProvider("no-fonts-here"));
        Creator = new ReportsCreator(Game.BoxScore, Game.GameAggregator, Factory);
    }

    public string GetPdfGeneratorToolPath() => "wkhtmltopdf";

    public QuadeTra.LiveStats.Basketball.DataContracts.Printing.PrintSettings GetDefaultPrintSettings(string fixtureId) => null;
    public FixturePrintAndReportSettings GetDefaultPrintSettings() => null;
    public FixturePrintAndReportSettings GetPrintSettings(string fixtureId) => null;

    public GameSetup Get(string fixtureId) => null;
    public GameSetup Get(LocalGame localGame) => null;
}
