/*
 * Renders the HTML header and footer placed around a report, each from its own Razor template
 * chosen by key. A header model is assembled from game setup data: game details, both teams, home
 * and away ids, game duration and six official roles. It also takes the header logo from print
 * settings and the fixture's scores, which are converted to half-time scores for half-time
 * reports. The footer model carries only the footer image from print settings. PreLoadTemplates
 * compiles the footer template and five header templates ahead of time, and every render fetches
 * template text and compiles it under its key.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.ReportingService.Reports.ReportFooter;
using QuadeTra.LiveStats.Football.ReportingService.Reports.ReportHeader;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.Logging;
using RazorLight;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public sealed class ReportHeaderFooterGenerator
    {
        #region Constants

        /// <summary>
        /// Each key is passed both to TemplateUtils.GetReportTemplate to fetch the template text
        /// and to the engine as the compile key; GetTemplatesToPreLoad lists the header keys.
        /// </summary>
        public const string AltavanHeaderTemplateKey = "Reports.ReportHeader.AltavanReportHeaderTemplate.cshtml";
        public const string AltavanFootballHeaderTemplateKey = "Reports.ReportHeader.AltavanFootballReportHeaderTemplate.cshtml";
        public const string AltavanGameBookReportHeaderTemplateKey = "Reports.ReportHeader.AltavanGameBookReportHeaderTemplate.cshtml";
        public const string AltavanPlayByPlayReportHeaderTemplateKey = "Reports.ReportHeader.AltavanPlayByPlayReportHeaderTemplate.cshtml";
        public const string AltavanGameRosterReportHeaderTemplateName = "Reports.ReportHeader.AltavanRosterReportHeaderTemplate.cshtml";
        public const string ReportFooterTemplateName = "Reports.ReportFooter.AltavanReportFooterTemplate.cshtml";

        #endregion

        #region Fields

        private static readonly ILogger _logger = LoggerManager.GetLogger<ReportGeneratorBase>();

        private readonly IPrintSettingsProvider _printSettingsProvider;
        private readonly GameSetupAggregator _gameSetupAggregator;
        private readonly ScoreCalculator _scoreCalculator;
        private readonly PhaseAggregator _phaseAggregator;
        private readonly IRazorLightEngine _engine;

        #endregion

        #region Constructors

        public ReportHeaderFooterGenerator(
            ScoreCalculator scoreCalculator,
            GameSetupAggregator gameSetupAggregator,
            PhaseAggregator phaseAggregator,
            IPrintSettingsProvider printSettingsProvider,
            IRazorLightEngine engine)
        {
            _scoreCalculator = scoreCalculator;
            _gameSetupAggregator = gameSetupAggregator;
            _printSettingsProvider = printSettingsProvider;
            _phaseAggregator = phaseAggregator;
            _engine = engine;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stamps the header with DateTime.Now, the local clock, and uses the template named by
        /// reportSettings.HeaderTemplateKey. Phase and FormattedGameTime are copied onto the model
        /// after it is built.
        /// </summary>
        public Task<string> GenerateReportHeaderHtml(string fixtureId, ReportSettings reportSettings)
        {
            var model = CreateHeaderModel(
                fixtureId, 
                reportSettings.Type, 
                reportSettings.Name, 
                DateTime.Now);

            model.Phase = reportSettings.Phase;
            model.FormattedGameTime = reportSettings.FormattedGameTime;

            return GenerateHtml(reportSettings.HeaderTemplateKey, model);
        }

        /// <summary>
        /// Unlike the settings overload, this one leaves Phase and FormattedGameTime at the model's
        /// defaults and lets the caller supply the timestamp and template key.
        /// </summary>
        public Task<string> GenerateReportHeaderHtml(
            string fixtureId,
            DataContracts.ReportType reportType,
            string reportName,
            DateTime reportGenerationDateTimeLocal,
            string templateKey)
        {
            var model = CreateHeaderModel(fixtureId, reportType, reportName, reportGenerationDateTimeLocal);
            return GenerateHtml(templateKey, model);
        }

        public Task<string> GenerateReportFooterHtml(string fixtureId, string templateKey)
        {
            var model = CreateFooterModel(fixtureId);
            return GenerateHtml(templateKey, model);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The model is typed as object so the header and footer paths can share this method; the
        /// template text is read again on each call.
        /// </summary>
        private Task<string> GenerateHtml(string templateKey, object model)
        {
            var reportAsText = TemplateUtils.GetReportTemplate(templateKey);
            return _engine.CompileRenderStringAsync(templateKey, reportAsText, model);
        }

        /// <summary>
        /// Every lookup is keyed by the fixture id; the team ids and game duration are read before
        /// the model is created and applied to it afterwards.
        /// </summary>
        private ReportHeaderModel CreateHeaderModel(string fixtureId, DataContracts.ReportType type, string reportName, DateTime reportGenerationDateTimeLocal)
        {
            var homeTeamId = _gameSetupAggregator.GetHomeTeamId(fixtureId);
            var awayTeamId = _gameSetupAggregator.GetAwayTeamId(fixtureId);
            var gameDuration = _phaseAggregator.GetGameDuration(fixtureId);

            var model = new ReportHeaderModel(type, reportName, reportGenerationDateTimeLocal);
            model.SetGameDetails(ModelTranslator.Translate(_gameSetupAggregator.GetGameDetails(fixtureId)));
            model.SetTeams(ModelTranslator.Translate(_gameSetupAggregator.GetTeamOne(fixtureId)),
                ModelTranslator.Translate(_gameSetupAggregator.GetTeamTwo(fixtureId)));
            model.SetHomeAwayTeams(homeTeamId, awayTeamId);
            model.SetGameDuration(gameDuration);
            model.SetCommissioner(ModelTranslator.Translate(_gameSetupAggregator.GetOfficialByType(fixtureId, OfficialType.MatchCommissioner)));
            model.SetReferee(ModelTranslator.Translate(_gameSetupAggregator.GetOfficialByType(fixtureId, OfficialType.Referee)));
            model.SetAssistantRefereeOne(ModelTranslator.Translate(_gameSetupAggregator.GetOfficialByType(fixtureId, OfficialType.AssistantReferee1)));
            model.SetAssistantRefereeTwo(ModelTranslator.Translate(_gameSetupAggregator.GetOfficialByType(fixtureId, OfficialType.AssistantReferee2)));
            model.SetAlternateOfficial(ModelTranslator.Translate(_gameSetupAggregator.GetOfficialByType(fixtureId, OfficialType.AlternateOfficial)));
            model.SetFourthOfficial(ModelTranslator.Translate(_gameSetupAggregator.GetOfficialByType(fixtureId, OfficialType.FourthOfficial)));     

            // The null-conditional chain leaves LogoImage null when the fixture has no print
            // settings or those settings have no header image.
            model.LogoImage = _printSettingsProvider.GetPrintSettings(fixtureId)?.ReportHeader?.Base64;

            // For half-time reports the scores are replaced by ToHalfTimeScores before anything is
            // set, so FullTimeScore and the period scores below come from the converted value.
            var halvesScores = _scoreCalculator.GetHalvesScores(fixtureId);
            if (type == DataContracts.ReportType.HalfTimeReport)
            {
                halvesScores = halvesScores.ToHalfTimeScores();
            }
            model.SetScore(halvesScores.FullTimeScore);

            // With no extra-time score and no shootout score, only the half-time period score is
            // set. If either exists, the regular, extra-time and shootout scores go in together,
            // and one of the last two may be null; a fixture with a shootout score but a null
            // extra-time score still takes the else branch and passes null for extra time.
            if (halvesScores.ExtraTimeScore is null && halvesScores.PenaltyShootoutScore is null)
            {
                model.SetHalftimePeriodScore(halvesScores.HalfTimeScore);
            }
            else
            {
                model.SetFullTimePeriodScore(halvesScores.RegularTimeScore, 
                    halvesScores.ExtraTimeScore, 
                    halvesScores.PenaltyShootoutScore);
            }

            return model;
        }
        
        /// <summary>
        /// Compiles the footer against the footer model type and each header key against the header
        /// model type. PreLoad catches failures per key, so one bad template does not stop the
        /// rest.
        /// </summary>
        public void PreLoadTemplates()
        {
            PreLoad(ReportFooterTemplateName, typeof(ReportFooterModel));

            foreach (var templateKey in GetTemplatesToPreLoad())
            {
                PreLoad(templateKey, typeof(ReportHeaderModel));
            }
        }

        /// <summary>
        /// The compile task is not awaited, so only exceptions thrown synchronously reach these
        /// catch blocks. The model argument is the Type object itself.
        /// </summary>
        private void PreLoad(string templateKey, Type model)
        {
            try
            {
                var template = TemplateUtils.GetReportTemplate(templateKey);
                _engine.CompileRenderStringAsync(templateKey, template, model);
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) //Happens for debug only, no need to log this
            {
            }
            catch (NullReferenceException) //Happens for debug only, no need to log this
            {
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failed to precompile header and footer report template.");
            }
        }

        /// <summary>
        /// Yields the five header keys lazily. ReportFooterTemplateName is kept out of this list
        /// because PreLoadTemplates compiles it against a different model type.
        /// </summary>
        private static IEnumerable<string> GetTemplatesToPreLoad()
        {
            yield return AltavanHeaderTemplateKey;
            yield return AltavanGameBookReportHeaderTemplateKey;
            yield return AltavanPlayByPlayReportHeaderTemplateKey;
            yield return AltavanGameRosterReportHeaderTemplateName;
            yield return AltavanFootballHeaderTemplateKey;
        }

        /// <summary>
        /// ImageBase64 is null when the fixture has no print settings or those settings have no
        /// footer entry.
        /// </summary>
        private ReportFooterModel CreateFooterModel(string fixtureId)
        {
            var base64 = _printSettingsProvider.GetPrintSettings(fixtureId)?.ReportFooter?.Base64;
            var model = new ReportFooterModel()
            {
                ImageBase64 = base64
            };

            return model;
        }

        #endregion
    }
}
