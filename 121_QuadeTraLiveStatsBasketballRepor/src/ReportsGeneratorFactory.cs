/*
 * Builds, once at construction, the set of basketball report generators that the default game
 * ruleset makes available, and hands them out by type. The constructor stores thirteen services
 * and then calls CreateGenerators, which reads the ruleset's available report types and creates at
 * most one generator per concrete generator class, passing each the subset of services it needs.
 * FIBA and ALTAVAN generators are separate types and are registered independently of each other.
 * Callers then fetch one generator with GetGenerator<T>, which succeeds only for a registered
 * type, or take the whole dictionary from GetGenerators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerPlusMinus;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.QuarterByQuarterScoring;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ShotReports;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.StartList;
using AltavanRotationsReportGenerator = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.Rotations.RotationsReportGenerator;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Rotations;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
using AltavanBoxScoreReportGenerator = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore.BoxScoreReportGenerator;
using AltavanPlayByPlayReportGenerator = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.PlayByPlay.PlayByPlayReportGenerator;
using AltavanPlayerPlusMinusReportGenerator = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.PlayerPlusMinus.PlayerPlusMinusReportGenerator;
using AltavanShotReportGenerator = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ShotReports.ShotReportGenerator;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService;

public sealed class ReportsGeneratorFactory : IReportsGeneratorFactory
{
    /// <summary>
    /// Used only by GetGenerator, to log successful lookups.
    /// </summary>
    private readonly ILogger<ReportsGeneratorFactory> _logger;
    private readonly BoxScoreService _boxScoreService;
    private readonly PlayByPlayService _playByPlayAggregator;
    private readonly ScoreService _scoreService;
    /// <summary>
    /// Given to the player evaluation generator and to the rotations and plus-minus generators of
    /// both families.
    /// </summary>
    private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
    /// <summary>
    /// Passed only to the scoresheet generator.
    /// </summary>
    private readonly ScoresheetService _scoresheetService;
    private readonly IGameAggregator _gameStateAggregator;
    private readonly IPrintSettingsProvider _printSettingsProvider;
    private readonly IReportPdfGenerator _reportPdfGenerator;
    private readonly IRazorLightEngine _razorLightEngine;
    private readonly IGameRulesetProvider _gameRulesetProvider;
    /// <summary>
    /// Passed only to the start list generator.
    /// </summary>
    private readonly ISetupDataProvider _setupDataProvider;
    /// <summary>
    /// Passed only to the scoresheet generator.
    /// </summary>
    private readonly IReportFontsProvider _reportFontsProvider;
    /// <summary>
    /// Keyed by the generator's concrete type, not by report type. The FIBA and ALTAVAN generators
    /// share class names, so the ALTAVAN ones are keyed under their own aliased types, and both can be
    /// present side by side.
    /// </summary>
    private readonly Dictionary<Type, ReportGeneratorBase> _reportGenerators;
    
    /// <summary>
    /// Services are only stored here and passed on. Every generator created below receives these
    /// same instances, so they are shared across all of them.
    /// </summary>
    public ReportsGeneratorFactory(
        ILogger<ReportsGeneratorFactory> logger,
        BoxScoreService boxScoreService,
        PlayByPlayService playByPlayAggregator,
        ScoreService scoreService,
        PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
        ScoresheetService scoresheetService,
        IGameAggregator gameStateAggregator,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine,
        IGameRulesetProvider gameRulesetProvider,
        ISetupDataProvider setupDataProvider,
        IReportFontsProvider reportFontsProvider)
    {
        _logger = logger;
        _boxScoreService = boxScoreService;
        _playByPlayAggregator = playByPlayAggregator;
        _scoreService = scoreService;
        _playersOnCourtAggregator = playersOnCourtAggregator;
        _scoresheetService = scoresheetService;
        _gameStateAggregator = gameStateAggregator;
        _printSettingsProvider = printSettingsProvider;
        _reportPdfGenerator = reportPdfGenerator;
        _razorLightEngine = razorLightEngine;
        _gameRulesetProvider = gameRulesetProvider;
        _setupDataProvider = setupDataProvider;
        _reportFontsProvider = reportFontsProvider;
        // Must stay after the assignments above, because CreateGenerators reads those fields and
        // would otherwise hand null services to the generators. This class never adds to or
        // replaces the set after this point.
        _reportGenerators = CreateGenerators();
    }
    
    /// <summary>
    /// Returns the factory's own dictionary, not a copy, so its keys are exactly the types
    /// GetGenerator can resolve.
    /// </summary>
    public Dictionary<Type, ReportGeneratorBase> GetGenerators()
    {
        return _reportGenerators;
    }

    /// <summary>
    /// Looks up the exact type T, so asking for ReportGeneratorBase or any other base type finds
    /// nothing even when generators exist. For example, if the default ruleset lists only
    /// PlayByPlayScoring, GetGenerator&lt;PlayByPlayReportGenerator&gt;() returns the FIBA
    /// play-by-play instance while GetGenerator&lt;BoxScoreReportGenerator&gt;() throws.
    /// </summary>
    public T GetGenerator<T>() where T : ReportGeneratorBase
    {
        if (_reportGenerators.TryGetValue(typeof(T), out var reportGenerator))
        {
            _logger.LogInformation("Getting {type} report generator.", typeof(T));

            // The cast cannot fail, because every entry was added under the type of the instance
            // stored with it.
            return (T)reportGenerator;
        }
        
        // A missing generator means none of its report types were available in the default ruleset
        // when the factory was built. The same call keeps failing for the factory's whole
        // lifetime.
        throw new ArgumentException($"Could not get generator of type {typeof(T)}");
    }
    
    /// <summary>
    /// Each block tests whether any report type it serves is available and, if so, adds one
    /// generator under that generator's own type. Every block uses a different key, so
    /// Dictionary.Add never meets a duplicate, and a generator serving several report types is
    /// still created only once.
    /// </summary>
    private Dictionary<Type, ReportGeneratorBase> CreateGenerators()
    {
        var reportGenerators = new Dictionary<Type, ReportGeneratorBase>();

        // Only the default ruleset is consulted, and only once. A game played under another
        // ruleset does not change which generators exist.
        var reportTypes = _gameRulesetProvider.GetDefaultGameRuleset().Report.Configuration.AvailableReports.ToEventReportTypes();
        
        // Intersect(...).Any() is true when at least one listed type is available. For example,
        // available types FibaBoxScore and ShotAreas pass this check and the shot check below, and
        // no other block.
        if (reportTypes.Intersect([
                ReportType.StandardBoxScore,
                ReportType.FibaBoxScore,
                ReportType.AdvancedBoxScore,
                ReportType.AdvancedSinglePageBoxScore
            ]).Any())
        {
            // One FIBA box score generator serves all four box score report types.
            reportGenerators.Add(
                typeof(BoxScoreReportGenerator),
                new BoxScoreReportGenerator(
                        _gameStateAggregator,
                        _scoreService,
                        _boxScoreService,
                        _gameRulesetProvider,
                        _printSettingsProvider,
                        _reportPdfGenerator,
                        _razorLightEngine));
        }
        
        // PlayByPlay and PlayByPlayScoring share this one instance.
        if (reportTypes.Intersect([
                ReportType.PlayByPlay,
                ReportType.PlayByPlayScoring
            ]).Any())
        {
            reportGenerators.Add(
                typeof(PlayByPlayReportGenerator),
                    new PlayByPlayReportGenerator(
                        _gameStateAggregator,
                        _scoreService,
                        _playByPlayAggregator,
                        _gameRulesetProvider,
                        _printSettingsProvider,
                        _reportPdfGenerator,
                        _razorLightEngine));
        }
        
        // Single-type checks use Contains. This generator is the only one given both the box score
        // service and the play-by-play service, along with the players-on-court aggregator.
        if (reportTypes.Contains(ReportType.PlayerEvaluation))
        {
            reportGenerators.Add(
                typeof(PlayerEvaluationReportGenerator),
                    new PlayerEvaluationReportGenerator(
                        _gameStateAggregator,
                        _scoreService,
                        _boxScoreService,
                        _playByPlayAggregator,
                        _playersOnCourtAggregator,
                        _gameRulesetProvider,
                        _printSettingsProvider,
                        _reportPdfGenerator,
                        _razorLightEngine));
        }
        
        // Only the scoresheet generator receives the scoresheet service and the fonts provider,
        // and it takes them after the razor engine.
        if (reportTypes.Contains(ReportType.ScoreSheet))
        {
            reportGenerators.Add(
                typeof(ScoresheetReportGenerator),
                    new ScoresheetReportGenerator(
                        _gameStateAggregator,
                        _scoreService,
                        _gameRulesetProvider,
                        _printSettingsProvider,
                        _reportPdfGenerator,
                        _razorLightEngine,
                        _scoresheetService,
                        _reportFontsProvider));
        }
        
        // ShotChart and ShotAreas share this one instance. It gets no box score, play-by-play or
        // players-on-court service.
        if (reportTypes.Intersect([
                ReportType.ShotChart,
                ReportType.ShotAreas
            ]).Any())
        {
            reportGenerators.Add(
                typeof(ShotReportGenerator),
                    new ShotReportGenerator(
                        _gameStateAggregator,
                        _scoreService,
                        _gameRulesetProvider,
                        _printSettingsProvider,
                        _reportPdfGenerator,
                        _razorLightEngine));
        }
        
        // Takes the same six dependencies, in the same order, as the shot generator.
        if (reportTypes.Contains(ReportType.QuarterByQuarter))
        {
            reportGenerators.Add(
                typeof(QuarterByQuarterReportGenerator),
                    new QuarterByQuarterReportGenerator(
                        _gameStateAggregator,
                        _scoreService,
                        _gameRulesetProvider,
                        _printSettingsProvider,
                        _reportPdfGenerator,
                        _razorLightEngine));
        }

        // The start list generator is the only consumer of the setup data provider, which it takes
        // last.
        if (reportTypes.Contains(ReportType.StartList))
        {
            reportGenerators.Add(
                typeof(StartListReportGenerator),
                new StartListReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine,
                    _setupDataProvider));
        }
        
        // Both rotation variants, the rotations summary and the line-up analysis, go to one generator.
        // That generator, and not this factory, picks the variant.
        if (reportTypes.Intersect([
                ReportType.RotationsSummary,
                ReportType.LineUpAnalysis
            ]).Any())
        {
            // The FIBA and ALTAVAN rotation generators take the same dependencies in a different
            // argument order, so copying one call to the other needs care.
            reportGenerators.Add(
                typeof(RotationsReportGenerator),
                new RotationsReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _playersOnCourtAggregator,
                    _boxScoreService,
                    _razorLightEngine));
        }

        // Here the players-on-court aggregator and box score service come before the ruleset
        // provider. In the FIBA rotations generator they come after the PDF generator instead.
        if (reportTypes.Contains(ReportType.PlayerPlusMinus))
        {
            reportGenerators.Add(
                typeof(PlayerPlusMinusReportGenerator),
                new PlayerPlusMinusReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _playersOnCourtAggregator,
                    _boxScoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine));
        }
        
        // The ALTAVAN box score, plain or simple, is served by the ALTAVAN box score
        // generator. The ALTAVAN types never register the FIBA generators, and the reverse holds too.
        if (reportTypes.Intersect([
                ReportType.AltavanBoxScore,
                ReportType.AltavanSimpleBoxScore
            ]).Any())
        {
            // The final false is a fixed flag passed to the ALTAVAN box score generator. Both box
            // score types register this same instance with it.
            reportGenerators.Add(
                typeof(AltavanBoxScoreReportGenerator),
                new AltavanBoxScoreReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _boxScoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine,
                    false));
        }
        
        // Takes the same arguments, in the same order, as the FIBA play-by-play generator.
        if (reportTypes.Contains(ReportType.AltavanPlayByPlay))
        {
            reportGenerators.Add(
                typeof(AltavanPlayByPlayReportGenerator),
                new AltavanPlayByPlayReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _playByPlayAggregator,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine));
        }
        
        // Takes the same arguments, in the same order, as the FIBA shot generator.
        if (reportTypes.Intersect([
                ReportType.AltavanShotChart,
                ReportType.AltavanShotAreas
            ]).Any())
        {
            reportGenerators.Add(
                typeof(AltavanShotReportGenerator),
                new AltavanShotReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine));
        }
        
        if (reportTypes.Intersect([
                ReportType.AltavanRotationsSummary,
                ReportType.AltavanLineUpAnalysis
            ]).Any())
        {
            reportGenerators.Add(
                typeof(AltavanRotationsReportGenerator),
                new AltavanRotationsReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine,
                    _playersOnCourtAggregator,
                    _boxScoreService));
        }
        
        // Takes the same arguments, in the same order, as the FIBA plus-minus generator.
        if (reportTypes.Contains(ReportType.AltavanPlayerPlusMinus))
        {
            reportGenerators.Add(
                typeof(AltavanPlayerPlusMinusReportGenerator),
                new AltavanPlayerPlusMinusReportGenerator(
                    _gameStateAggregator,
                    _scoreService,
                    _playersOnCourtAggregator,
                    _boxScoreService,
                    _gameRulesetProvider,
                    _printSettingsProvider,
                    _reportPdfGenerator,
                    _razorLightEngine));
        }

        // This may be empty if the default ruleset lists none of these report types. The
        // constructor still succeeds, and every GetGenerator call then throws.
        return reportGenerators;
    }
}
