/*
 * Builds the model for one team's squad list report and names the template it is rendered with.
 * CreateModel reads the fixture's play-by-play, keeps only substitutions and sets them on the
 * players of both teams. It then selects the players of the team given by TeamId and translates
 * them, with that team's name and staff, into a SquadListModel. FixtureId, PlayByPlayCalculator
 * and GameSetupAggregator come from the base generator.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using RazorLight;
using Person = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Person;
using Player = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Player;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.SquadListReport
{
    public sealed class SquadListModel : ReportModelBase
    {
        /// <summary>
        /// An empty name and empty position arrays keep the template from meeting nulls; Coach
        /// alone is left unset and can be null.
        /// </summary>
        public SquadListModel()
        {
            TeamName = string.Empty;
            Goalkeepers = Array.Empty<Player>();
            Defenders = Array.Empty<Player>();
            Midfielders = Array.Empty<Player>();
            Forwards = Array.Empty<Player>();
        }

        public string TeamName { get; set; }
        public Player[] Goalkeepers { get; set; }
        public Player[] Defenders { get; set; }
        public Player[] Midfielders { get; set; }
        public Player[] Forwards { get; set; }
        public Person Coach { get; set; }
    }

    public sealed class SquadListReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Returned through TemplateKey; it has to match the key the RazorLight engine knows the
        /// template by, or rendering finds no template.
        /// </summary>
        private const string SquadListTemplateName = "Reports.SquadListReport.SquadListReportTemplate.cshtml";

        public SquadListReportGenerator( ReportDataAggregator reportDataAggregator,
                                         GameSetupAggregator gameSetupAggregator,
                                         BoxStatsCalculator boxStatsCalculator,
                                         PlayByPlayCalculator playByPlayCalculator,
                                         ScoreCalculator scoreCalculator,
                                         PhaseAggregator phaseAggregator,
                                         IRazorLightEngine engine )
            : base( reportDataAggregator,
                    gameSetupAggregator,
                    boxStatsCalculator,
                    playByPlayCalculator,
                    scoreCalculator,
                    phaseAggregator,
                    engine )
        {
        }

        /// <summary>
        /// Selects which team's squad is listed; it is init-only, so it is fixed when the generator
        /// is created and stays the same for CreateModel.
        /// </summary>
        public TeamId TeamId { get; init; }

        protected override ReportModelBase CreateModel()
        {
            var substitutions = PlayByPlayCalculator.GetPlayByPlay( FixtureId )
                                                    .OfType<Substitution>()
                                                    .ToArray();
            var teamsPlayers = GameSetupAggregator.GetTeamsPlayers( FixtureId );
            // Runs before GetPersons, so the players of the chosen team are taken after
            // substitutions have been set on both teams.
            SetSubstitutionsForPlayers( teamsPlayers, substitutions );
            var players = teamsPlayers.GetPersons( TeamId );
            return GetSquadListModelWithPreMatchDataIfExists( players );
        }


        protected override string TemplateKey => SquadListTemplateName;

        private SquadListModel GetSquadListModelWithPreMatchDataIfExists( KeyedList<int, Player> players )
        {
            // The team is looked up by FixtureId and TeamId and translated first; its Name and
            // Staff then feed the second translation alongside the players.
            var team = ModelTranslator.Translate( GameSetupAggregator.GetTeam( FixtureId, TeamId ) );
            return ModelTranslator.Translate( team.Name, players, team.Staff );
        }
    }
}
