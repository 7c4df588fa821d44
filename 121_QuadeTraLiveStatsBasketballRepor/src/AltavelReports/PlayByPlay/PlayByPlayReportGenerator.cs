/*
 * Renders the play-by-play report body. It loads the aggregated game, fetches the play-by-play for
 * the fixture through the play-by-play service using the caller's filter and the context's time
 * range, and wraps it in a model with the header team codes. It then renders that model through
 * the RazorLight template. Filter is set from outside before the body is generated, and both the
 * report type and the fetched actions are derived from it.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayByPlay;

internal sealed class PlayByPlayReportGenerator : FibaReportGeneratorBase
{
    private const string PlayByPlayTemplateName = "AltavelReports.PlayByPlay.PlayByPlayTemplate.cshtml";
    
    private readonly Basketball.PlayByPlay.PlayByPlayService _playByPlayAggregator;
    
    /// <summary>
    /// Leaving this null falls back to the scoring-actions filter both here and in
    /// GenerateReportBodyHtml, so the report type and the rows it lists stay consistent.
    /// </summary>
    public PlayByPlayFilterModel Filter { get; set; }

    /// <summary>
    /// The scoring play-by-play unless a full filter is set; with no filter the body lists only
    /// scoring actions.
    /// </summary>
    protected override ReportType ReportType => Filter?.OnlyScoringActions == false ? ReportType.PlayByPlay : ReportType.PlayByPlayScoring;

    public override string[] TemplatePaths => new[]
    {
        PlayByPlayTemplateName
    };

    public PlayByPlayReportGenerator(IGameAggregator gameAggregator, 
        ScoreService scoreService, 
        Basketball.PlayByPlay.PlayByPlayService playByPlayAggregator, 
        IGameRulesetProvider gameRulesetProvider, 
        IPrintSettingsProvider printSettingsProvider, 
        IReportPdfGenerator reportPdfGenerator, 
        IRazorLightEngine razorLightEngine)
        : base(gameAggregator, scoreService, gameRulesetProvider, 
            printSettingsProvider, reportPdfGenerator, razorLightEngine)
    {
        _playByPlayAggregator = playByPlayAggregator;
    }

    protected override string GenerateReportBodyHtml()
    {
        var game = GameAggregator.GetAggregatedValue(Context.FixtureId);

        // The same null fallback as ReportType applies, so an unset filter yields only scoring
        // actions. Context.TimeRange further limits which part of the game is fetched.
        var playByPlay = _playByPlayAggregator.GetPlayByPlay(Context.FixtureId, Filter ?? PlayByPlayFilterModel.ScoringActions(), 
            Context.TimeRange, true);

        // Team codes come from the base class header data, and the game type comes from the
        // aggregated game setup.
        var model = new PlayByPlayModel(ReportHeaderData.Team1Code, 
            ReportHeaderData.Team2Code, playByPlay, game.GameSetup.GameInfo.GameType)
        {
            IsRtl = IsRtlLanguage(),
            NamesFormat = Context.NamesFormat,
        };
        
        // The override must return a string, so the asynchronous render is blocked on until it
        // finishes.
        return RazorLightEngine.CompileRenderAsync(PlayByPlayTemplateName, model).GetAwaiter().GetResult();
    }
}
