/*
 * Renders the FIBA start list body. The game setup from the aggregator supplies the teams, and the
 * setup data provider's match information supplies their statistics. Each pair becomes a TeamModel
 * inside a StartListModel, which is passed to the RazorLight template. The header and footer come
 * from FibaReportGeneratorBase.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using RazorLight;
using SetupTeam = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.Team;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.StartList;

/// <summary>
/// The FIBA start list: each team's active players and coaches from the game setup, with the
/// competition statistics the pre-game setup data carries for them.
/// </summary>
internal sealed class StartListReportGenerator : FibaReportGeneratorBase
{
    private const string StartListTemplateName = "FibaReports.StartList.StartListTemplate.cshtml";

    private readonly ISetupDataProvider _setupDataProvider;

    protected override ReportType ReportType => ReportType.StartList;

    public override string[] TemplatePaths => [StartListTemplateName];

    public StartListReportGenerator(
        IGameAggregator gameAggregator,
        ScoreService scoreService,
        IGameRulesetProvider gameRulesetProvider,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine,
        ISetupDataProvider setupDataProvider)
        : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
    {
        _setupDataProvider = setupDataProvider;
    }

    protected override string GenerateReportBodyHtml()
    {
        var setup = GameAggregator.GetAggregatedValue(Context.FixtureId).GameSetup;
        // Null when the provider has nothing for the fixture. The teams then get no setup data, so
        // players and teams carry no statistics.
        var setupData = _setupDataProvider.Get(Context.FixtureId)?.MatchInformation;
        // Only the International format turns on international names; every other format keeps the
        // local ones.
        var useInternationalNames = Context.NamesFormat == NamesFormat.International;

        var model = new StartListModel(
            CreateTeamModel(setup.TeamOne, setupData?.TeamOne, useInternationalNames),
            CreateTeamModel(setup.TeamTwo, setupData?.TeamTwo, useInternationalNames))
        {
            IsRtl = IsRtlLanguage(),
            NamesFormat = Context.NamesFormat
        };

        // Rendered synchronously by blocking on the async RazorLight call, in the same way as the
        // header and footer.
        return RazorLightEngine.CompileRenderAsync(StartListTemplateName, model).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Inactive players are left out, and the order follows the setup. When several setup players
    /// share a number, the first one wins; a player with no match gets null statistics.
    /// </summary>
    private static TeamModel CreateTeamModel(SharedAggregators.Setups.Models.TeamModel team, SetupTeam? setupTeam, bool useInternationalNames)
    {
        // Players are matched to the setup data by their LiveStats number.
        var players = team.Players
            .Where(p => p.IsActive)
            .Select(p => new PlayerModel(p, setupTeam?.Players?.FirstOrDefault(s => s.Pno == p.Pno)?.Statistics))
            .ToArray();
        // Only head and assistant coaches are kept; every other member type is dropped.
        var coaches = team.Members
            .Where(m => m.Type is TeamMemberTypeDto.Coach or TeamMemberTypeDto.AssistantCoach)
            .ToArray();

        // Team competition statistics are null when the setup data has no matching team.
        return new TeamModel(team.Details, coaches, players, setupTeam?.CompetitionStatistics, useInternationalNames);
    }
}
