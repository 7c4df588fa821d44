/*
 * Builds the start list report body: game details supply each team's roster, the locally stored
 * game setup supplies season statistics, and both are merged into a StartListModel that a Razor
 * template renders to HTML. GenerateReportBodyHtml relies on the base class for the fixture id,
 * aggregators, names format and template lookup. When the deserialized fixture is null, both teams
 * are still listed but their statistics stay null.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Core;
using RazorEngine;
using RazorEngine.Templating;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.StartList
{
    internal class StartListReportGenerator : ReportGeneratorBase
    {
        private const string StartListTemplateName = "StartList.StartListTemplate.cshtml";

        private readonly ILocalGamesRepository localGamesRepository;

        protected override ReportType ReportType => ReportType.StartList;

        public override string[] TemplatePaths => new[] { StartListTemplateName };

        public StartListReportGenerator(GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator, IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider, ILocalGamesRepository localGamesRepository) :
            base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
            this.localGamesRepository = localGamesRepository;
        }

        protected override string GenerateReportBodyHtml()
        {
            var gameDetails = GameDetailsAggregator.GetGameDetails(FixtureId);

            // The stored game may be absent; the null-conditional then passes null on to the
            // deserializer.
            var setupData = localGamesRepository.GetGame(FixtureId)?.SetupData;
            var fixture = GameSetupDataSerializer.Deserialize(setupData);

            // Teams are matched by position: the first setup team pairs with Team1 and the second
            // with Team2.
            var team1DwhDetails = fixture?.MatchInformation.Teams.TeamsCollection[0];
            var team2DwhDetails = fixture?.MatchInformation.Teams.TeamsCollection[1];

            var model = new StartListModel(CreateTeamModel(gameDetails.Team1, team1DwhDetails),
                CreateTeamModel(GameDetails.Team2, team2DwhDetails));

            model.IsRtl = IsRtlLanguage();
            model.NamesFormat = NamesFormat;

            var template = GetReportTemplate(StartListTemplateName);
            // RunCompile uses the template name as its cache key, so later reports can reuse the
            // compiled template.
            return Engine.Razor.RunCompile(template, StartListTemplateName, null, model);
        }

        /// <summary>
        /// Only active players are listed; coaches include both coach and assistant coach member types.
        /// </summary>
        private static TeamModel CreateTeamModel(Team teamDetails, DataWarehouse.RestClients.DataContracts.Team dwhTeamDetails)
        {
            var players = teamDetails.Players
                .Where(p => p.IsActive)
                .Select(p =>
                {
                    // Season figures are joined to a player by matching Pno to PlayerId; a player
                    // with no match gets statistics that are all null.
                    var playerPart = dwhTeamDetails?.Players.FirstOrDefault(ps => ps.Pno == p.PlayerId);
                    return new PlayerModel(p, playerPart?.CompetitionStatistics);
                })
                .ToArray();

            var coaches = teamDetails.Members
                .Where(m => m.Type.In(TeamMemberTypeDto.Coach, TeamMemberTypeDto.AssistantCoach))
                .ToArray();

            // Team statistics come from the setup team record and are null when that record is
            // missing.
            return new TeamModel(teamDetails.Details, coaches, players, dwhTeamDetails?.CompetitionStatistics);
        }
    }
}
