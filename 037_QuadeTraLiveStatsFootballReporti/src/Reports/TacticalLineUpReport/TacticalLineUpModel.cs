/*
 * Builds the model for a tactical line-up report that shows both teams side by side. CreateModel
 * reads substitutions from the fixture's play-by-play and sets them on both teams' players. It
 * then translates each team twice: once with its formation and players into TeamDetails, and once
 * from its players and formation into a Formation model. The officials given through
 * AvailableOfficials are copied onto the model, and the report is rendered with the general main
 * template.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using RazorLight;
using TeamDetails = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup.TeamDetails;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.TacticalLineUpReport
{
    public sealed class TacticalLineUpModel : ReportModelBase
    {
        /// <summary>
        /// All four properties get empty instances, so the template never sees null details or
        /// formations.
        /// </summary>
        public TacticalLineUpModel()
        {
            TeamOneDetails = new TeamDetails();
            TeamTwoDetails = new TeamDetails();
            TeamOneFormation = new Formation();
            TeamTwoFormation = new Formation();
        }

        public TeamDetails TeamOneDetails { get; set; }
        public TeamDetails TeamTwoDetails { get; set; }
        public Formation TeamOneFormation { get; set; }
        public Formation TeamTwoFormation { get; set; }
    }

    public sealed class TacticalLineUpReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Uses the general main template key rather than a template under the TacticalLineUpReport
        /// folder.
        /// </summary>
        private const string TacticalLineUpTemplateName = "Reports.MainReportTemplate.cshtml";

        public TacticalLineUpReportGenerator( ReportDataAggregator reportDataAggregator,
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

        protected override ReportModelBase CreateModel()
        {
            // Only Substitution entries of the play-by-play matter here; ToArray materialises them
            // once before they are set on the players.
            var substitutions = PlayByPlayCalculator.GetPlayByPlay( FixtureId ).OfType<Substitution>().ToArray();
            var teamsPlayers = GameSetupAggregator.GetTeamsPlayers( FixtureId );
            // Has to run before the translations below, which read teamsPlayers after
            // substitutions have been set on its players.
            SetSubstitutionsForPlayers( teamsPlayers, substitutions );
            // GetTeamOneFormation and GetTeamTwoFormation are each called twice, once per
            // translation, because their results are not kept in a local here.
            var model = new TacticalLineUpModel
                        {
                            TeamOneDetails = ModelTranslator.Translate( GetTeamOne(),
                                                                        GetTeamOneFormation(),
                                                                        teamsPlayers.TeamOnePersons ),
                            TeamTwoDetails = ModelTranslator.Translate( GetTeamTwo(),
                                                                        GetTeamTwoFormation(),
                                                                        teamsPlayers.TeamTwoPersons ),
                            TeamOneFormation = ModelTranslator.Translate( teamsPlayers.TeamOnePersons,
                                                                          GetTeamOneFormation() ),
                            TeamTwoFormation = ModelTranslator.Translate( teamsPlayers.TeamTwoPersons,
                                                                          GetTeamTwoFormation() ),
                            AvailableOfficials = AvailableOfficials
                        };
            return model;
        }

        protected override string TemplateKey => TacticalLineUpTemplateName;

        /// <summary>
        /// Defaults to an empty array so the model gets a non-null list when the caller sets no
        /// officials; CreateModel assigns this same array reference to the model.
        /// </summary>
        public OfficialType[] AvailableOfficials { get; init; } = Array.Empty<OfficialType>();
    }
}
