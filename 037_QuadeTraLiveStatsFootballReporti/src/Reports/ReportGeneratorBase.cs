/*
 * Renders one fixture's report as HTML through a Razor template. GenerateReportHtml stores the
 * fixture id and its aggregated report data on the instance, then asks the subclass for a model
 * through CreateModel. It fills in the match officials and finally compiles and renders the
 * template named by TemplateKey with that model. The team and formation getters read FixtureId, so
 * they only return fixture data while CreateModel runs inside that call. The substitution and
 * shootout helpers set per-player values on a TeamsPlayers collection that subclasses build.
 * PreLoadTemplate can compile the same template key before any report is requested.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.Logging;
using RazorLight;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    /// <summary>
    /// Subclasses supply TemplateKey and CreateModel. The aggregators arrive through the
    /// constructor and never change, while FixtureId and ReportData are set only for the length of
    /// one GenerateReportHtml call.
    /// </summary>
    public abstract class ReportGeneratorBase
    {
        #region Fields

        private static readonly ILogger _logger = LoggerManager.GetLogger<ReportGeneratorBase>();

        #endregion

        #region Properties

        protected abstract string TemplateKey { get; }
        protected abstract ReportModelBase CreateModel();
        protected ReportDataAggregator ReportDataAggregator { get; }
        protected GameSetupAggregator GameSetupAggregator { get; }
        protected PlayByPlayCalculator PlayByPlayCalculator { get; }
        protected BoxStatsCalculator BoxStatsCalculator { get; }
        protected ScoreCalculator ScoreCalculator { get; }
        protected PhaseAggregator PhaseAggregator { get; }
        /// <summary>
        /// Set at the start of GenerateReportHtml and reset to null in its finally block, so it is
        /// null outside that call, as is ReportData.
        /// </summary>
        protected string FixtureId { get; private set; }
        protected ReportDataValue ReportData { get; private set; }
        protected IRazorLightEngine Engine { get; }

        #endregion

        #region Constructors

        protected ReportGeneratorBase(ReportDataAggregator reportDataAggregator, GameSetupAggregator gameSetupAggregator,
            BoxStatsCalculator boxStatsCalculator, PlayByPlayCalculator playByPlayCalculator, ScoreCalculator scoreCalculator,
            PhaseAggregator phaseAggregator, IRazorLightEngine engine)
        {
            ReportDataAggregator = reportDataAggregator;
            GameSetupAggregator = gameSetupAggregator;
            BoxStatsCalculator = boxStatsCalculator;
            PlayByPlayCalculator = playByPlayCalculator;
            ScoreCalculator = scoreCalculator;
            PhaseAggregator = phaseAggregator;
            Engine = engine;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The finally block runs as soon as the task is returned, not when rendering completes, so
        /// FixtureId and ReportData are already null while the template renders; the model must
        /// carry what the template needs. The catch logs and rethrows only exceptions raised before
        /// the task is returned; a failure during asynchronous rendering surfaces through the task.
        /// Calls on one instance must not overlap, since each sets and clears the same properties.
        /// </summary>
        public Task<string> GenerateReportHtml(string fixtureId)
        {
            try
            {
                FixtureId = fixtureId;
                // Loaded before CreateModel so that subclasses can read ReportData while building
                // their model.
                ReportData = ReportDataAggregator.GetReportData(fixtureId);

                var model = CreateModel();
                // Runs after CreateModel, so any official values the subclass put on the model are
                // replaced by the game setup lookups.
                SetOfficials(fixtureId, model);
                return GenerateReportBodyHtml(model);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error generating report: {0}, fixtureId: {1}", GetType().Name, fixtureId);
                throw;
            }
            finally
            {
                FixtureId = null;
                ReportData = null;
            }
        }

        /// <summary>
        /// Uses the same TemplateKey that GenerateReportBodyHtml later passes to the engine. The
        /// compile task is not awaited, so only exceptions thrown synchronously reach these catch
        /// blocks. The model argument here is the ReportModelBase Type object, not a model
        /// instance.
        /// </summary>
        public void PreLoadTemplate()
        {
            try
            {
                var reportAsText = TemplateUtils.GetReportTemplate(TemplateKey);
                //PreCompile the template
                Engine.CompileRenderStringAsync(TemplateKey, reportAsText, typeof(ReportModelBase));
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) //Happens for debug only, no need to log this
            {
            }
            catch (NullReferenceException) //Happens for debug only, no need to log this
            {
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failed to precompile report template: {0}", TemplateKey);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Looks up each of six official roles for the fixture and stores its translated Person on
        /// the model. ReportModelBase drops null entries when listing officials, so a role with no
        /// translated Person simply does not appear in those lists.
        /// </summary>
        protected void SetOfficials(string fixtureId, ReportModelBase model)
        {
            model.Commissioner =
                Translators.ModelTranslator.Translate(
                    GameSetupAggregator.GetOfficialByType(fixtureId, Domain.Events.Setup.Models.OfficialType.MatchCommissioner));

            model.Referee =
                Translators.ModelTranslator.Translate(
                    GameSetupAggregator.GetOfficialByType(fixtureId, Domain.Events.Setup.Models.OfficialType.Referee));

            model.AssistantRefereeOne =
                Translators.ModelTranslator.Translate(
                    GameSetupAggregator.GetOfficialByType(fixtureId, Domain.Events.Setup.Models.OfficialType.AssistantReferee1));

            model.AssistantRefereeTwo =
                Translators.ModelTranslator.Translate(
                    GameSetupAggregator.GetOfficialByType(fixtureId, Domain.Events.Setup.Models.OfficialType.AssistantReferee2));

            model.FourthOfficial =
                Translators.ModelTranslator.Translate(
                    GameSetupAggregator.GetOfficialByType(fixtureId, Domain.Events.Setup.Models.OfficialType.FourthOfficial));

            model.AlternateOfficial =
                Translators.ModelTranslator.Translate(
                    GameSetupAggregator.GetOfficialByType(fixtureId, Domain.Events.Setup.Models.OfficialType.AlternateOfficial));
        }

        protected Task<string> GenerateReportBodyHtml(ReportModelBase model)
        {
            // The template text is fetched on every render and compiled under TemplateKey, the key
            // PreLoadTemplate also uses.
            var reportAsText = TemplateUtils.GetReportTemplate(TemplateKey);
            return Engine.CompileRenderStringAsync(TemplateKey, reportAsText, model);
        }

        protected Aggregators.GameSetup.Models.Team GetTeamOne()
        {
            return GameSetupAggregator.GetTeamOne(FixtureId);
        }

        protected Aggregators.GameSetup.Models.Team GetTeamTwo()
        {
            return GameSetupAggregator.GetTeamTwo(FixtureId);
        }

        protected Aggregators.GameSetup.Models.TeamFormation GetTeamOneFormation()
        {
            return GameSetupAggregator.GetTeamOneFormation(FixtureId);
        }

        protected Aggregators.GameSetup.Models.TeamFormation GetTeamTwoFormation()
        {
            return GameSetupAggregator.GetTeamTwoFormation(FixtureId);
        }

        protected TeamId GetHomeTeamId()
        {
            return GameSetupAggregator.GetHomeTeamId(FixtureId);
        }

        protected TeamId GetAwayTeamId()
        {
            return GameSetupAggregator.GetAwayTeamId(FixtureId);
        }

        /// <summary>
        /// For each substitution, the incoming player gets SubInTime and the outgoing player gets
        /// SubOutTime, both taken from the substitution's Time; people not found in teamsPlayers
        /// are skipped. A player brought on at 60:00 and taken off at 85:00 ends with SubInTime
        /// 60:00 and SubOutTime 85:00. If one player appears on the same side in several
        /// substitutions, the last one in array order wins.
        /// </summary>
        protected static void SetSubstitutionsForPlayers(TeamsPlayers teamsPlayers, Substitution[] substitutions)
        {
            foreach (var substitution in substitutions)
            {
                if (teamsPlayers.TryGetPerson(substitution.TeamId, substitution.InPlayerId, out var found))
                {
                    found.SubInTime = substitution.Time;
                }
                if (teamsPlayers.TryGetPerson(substitution.TeamId, substitution.OutPlayerId, out found))
                {
                    found.SubOutTime = substitution.Time;
                }
            }
        }

        /// <summary>
        /// Flags each player found for any kick as having taken part in the shootout. Repeated
        /// kicks by one player just set the flag again, and players not found for that team are
        /// ignored.
        /// </summary>
        protected static void SetPenaltyShootoutsForPlayers(TeamsPlayers teamsPlayers, PenaltyShootoutKick[] penaltyShootoutKicks)
        {
            foreach (var penaltyShootoutKick in penaltyShootoutKicks)
            {
                if (teamsPlayers.TryGetPerson(penaltyShootoutKick.Team, penaltyShootoutKick.PlayerId, out var found))
                {
                    found.PlayedInPenaltyShootout = true;
                }
            }
        }

        #endregion
    }
}
