/*
 * Builds FIBA and ALTAVAN basketball reports as Report objects. Each method takes a generator from
 * the injected factory and copies options onto it from the request context, and for some reports
 * also from the aggregated game state or the box score service, before calling GenerateReport. The
 * ALTAVAN game book is the one composite path. It checks that the game is finished, then renders a
 * full-game box score, per-period play-by-play and box scores, half summaries, a combined overtime
 * section and any requested extra reports. It opens each result's PDF bytes in import mode and
 * copies their pages, in that order, into one new PDF. Generator options are set as properties, so
 * the setters must run before each GenerateReport call.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingService.Exceptions;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.QuarterByQuarterScoring;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.GameBook;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.StartList;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using System.Collections.Generic;
using System.IO;
using PeriodInfoModel = QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models.PeriodInfoModel;
using BoxScoreModel = QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    /// <summary>
    /// Each public method builds one report with a generator from the factory, copying the options
    /// from the context onto that generator. The ALTAVAN game book combines several of these reports
    /// into one PDF.
    /// </summary>
    public sealed class ReportsCreator : IReportsCreator
    {
        /// <summary>
        /// Used only by the ALTAVAN shot reports, to hand the generator each team's box score for
        /// the requested time range or for the whole game.
        /// </summary>
        private readonly BoxScoreService _boxScoreService;
        /// <summary>
        /// Supplies the aggregated GameValue for a fixture id. It is read for license options, team
        /// rosters, game rules, court type, the conference flag and period timing.
        /// </summary>
        private readonly IGameAggregator _gameStateAggregator;
        /// <summary>
        /// Source of every generator. Each method asks it for the concrete generator type it needs
        /// and sets options on the returned object before generating.
        /// </summary>
        private readonly IReportsGeneratorFactory _reportsGeneratorFactory;

        /// <summary>
        /// Stores the three dependencies as passed with no null check, so a missing dependency only
        /// shows up when a method uses it.
        /// </summary>
        public ReportsCreator(BoxScoreService boxScoreService, IGameAggregator gameStateAggregator, IReportsGeneratorFactory reportsGeneratorFactory)
        {
            _boxScoreService = boxScoreService;
            _gameStateAggregator = gameStateAggregator;
            _reportsGeneratorFactory = reportsGeneratorFactory;
        }

        public Report GenerateBoxScoreReport(FibaReports.BoxScore.BoxScoreReportContext context)
        {
            // The game state is read first because the efficiency column depends on the fixture's
            // license options, not only on the context.
            LicenseOptionsDto licenseOptions = _gameStateAggregator.GetAggregatedValue(context.FixtureId).GameSetup.LicenseOptions;

            FibaReports.BoxScore.BoxScoreReportGenerator generator = _reportsGeneratorFactory.GetGenerator<FibaReports.BoxScore.BoxScoreReportGenerator>();
            generator.BoxScoreType = context.Type;
            // The license gives the default. For example, a license with ShowEfficiency false and
            // AllowChangeEfficiencyDisplay true still shows efficiency on an Advanced box score
            // when the context's IncludeEfficiency is true.
            generator.ShowEfficiency = licenseOptions.ShowEfficiency;
            generator.ShowTwoPointsStatistics = context.IncludeTwoPointers;
            // Efficiency normally follows the license. Only the advanced (by period) box score may
            // override it with the caller's choice, and only when the license allows the display
            // to be changed.
            if (context.Type == BoxScoreType.Advanced && licenseOptions.AllowChangeEfficiencyDisplay)
            {
                generator.ShowEfficiency = context.IncludeEfficiency;
            }

            return generator.GenerateReport(context);
        }

        public Report GeneratePlayByPlayReport(PlayByPlayReportContext context)
        {
            FibaReports.PlayByPlay.PlayByPlayReportGenerator generator = _reportsGeneratorFactory.GetGenerator<FibaReports.PlayByPlay.PlayByPlayReportGenerator>();
            // The filter is copied unchanged and is the only option this generator receives here.
            generator.Filter = context.Filter;

            return generator.GenerateReport(context);
        }

        public Report GenerateQuarterByQuarterReport(ReportContext context)
        {
            // This report needs no options beyond the context, so the generator is fetched and
            // called in one expression, as with the scoresheet, player evaluation, start list and
            // plus-minus reports.
            return _reportsGeneratorFactory.GetGenerator<QuarterByQuarterReportGenerator>().GenerateReport(context);
        }

        public Report GenerateScoresheetReport(ScoresheetReportContext context)
        {
            return _reportsGeneratorFactory.GetGenerator<ScoresheetReportGenerator>().GenerateReport(context);
        }

        /// <summary>
        /// Shot chart and shot areas use the same generator and the same option copying. The layout
        /// comes only from context.Type, so the two methods produce the same output for the same
        /// context.
        /// </summary>
        public Report GenerateShotChartReport(ShotReportContext context)
        {
            FibaReports.ShotReports.ShotReportGenerator generator = _reportsGeneratorFactory.GetGenerator<FibaReports.ShotReports.ShotReportGenerator>();
            generator.ShotReportType = context.Type;
            // The player id arrays pass through from the caller as given, whereas the full shot
            // report builds them itself.
            generator.Team1PlayerIds = context.TeamOnePlayerIds;
            generator.Team2PlayerIds = context.TeamTwoPlayerIds;
            generator.Show2Pointers = context.Show2Pointers;
            generator.Show3Pointers = context.Show3Pointers;
            generator.ShowMade = context.ShowMade;
            generator.ShowMissed = context.ShowMissed;

            return generator.GenerateReport(context);
        }

        public Report GenerateShotAreasReport(ShotReportContext context)
        {
            // These are the same steps as the shot chart method. The two methods differ only in
            // what callers put in context.Type.
            FibaReports.ShotReports.ShotReportGenerator generator = _reportsGeneratorFactory.GetGenerator<FibaReports.ShotReports.ShotReportGenerator>();
            generator.ShotReportType = context.Type;
            generator.Team1PlayerIds = context.TeamOnePlayerIds;
            generator.Team2PlayerIds = context.TeamTwoPlayerIds;
            generator.Show2Pointers = context.Show2Pointers;
            generator.Show3Pointers = context.Show3Pointers;
            generator.ShowMade = context.ShowMade;
            generator.ShowMissed = context.ShowMissed;

            return generator.GenerateReport(context);
        }

        public Report GenerateFullShotReport(ShotReportContext context)
        {
            GameValue gameValue = _gameStateAggregator.GetAggregatedValue(context.FixtureId);

            FibaReports.ShotReports.ShotReportGenerator generator = _reportsGeneratorFactory.GetGenerator<FibaReports.ShotReports.ShotReportGenerator>();
            // The context's player ids are ignored. Every player flagged IsActive in each team's
            // game setup is used, keyed by LiveStatsId, so a roster of 15 with 12 active players
            // gives 12 ids.
            generator.Team1PlayerIds = gameValue.GameSetup.TeamOne.Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray();
            generator.Team2PlayerIds = gameValue.GameSetup.TeamTwo.Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray();
            generator.ShotReportType = context.Type;
            generator.Show2Pointers = context.Show2Pointers;
            generator.Show3Pointers = context.Show3Pointers;
            generator.ShowMade = context.ShowMade;
            generator.ShowMissed = context.ShowMissed;

            return generator.GenerateReport(context);
        }

        public Report GeneratePlayerEvaluationReport(ReportContext context)
        {
            return _reportsGeneratorFactory.GetGenerator<PlayerEvaluationReportGenerator>().GenerateReport(context);
        }

        public Report GenerateStartListReport(ReportContext context)
        {
            return _reportsGeneratorFactory.GetGenerator<StartListReportGenerator>().GenerateReport(context);
        }

        public Report GenerateRotationsReport(RotationsReportContext context)
        {
            FibaReports.Rotations.RotationsReportGenerator generator = _reportsGeneratorFactory.GetGenerator<FibaReports.Rotations.RotationsReportGenerator>();
            // The rotations type from the context selects the variant, such as the line-up or
            // rotations types that the game book requests.
            generator.RotationsReportType = context.Type;

            return generator.GenerateReport(context);
        }

        public Report GeneratePlayerPlusMinusReport(ReportContext context)
        {
            return _reportsGeneratorFactory.GetGenerator<FibaReports.PlayerPlusMinus.PlayerPlusMinusReportGenerator>().GenerateReport(context);
        }

        public Report GenerateAltavanGameBookReport(GameBookReportContext context)
        {
            GameValue gameValue = _gameStateAggregator.GetAggregatedValue(context.FixtureId);

            // The check runs before any rendering, so an unfinished game produces no partial game
            // book, only GameNotFinishedException.
            if (!gameValue.GameState.MatchInfo.IsFinished)
            {
                throw new GameNotFinishedException();
            }

            // These two ALTAVAN generator instances are reused for every box score and
            // play-by-play page of the book, so the options set here apply to all of those pages.
            AltavanReports.BoxScore.BoxScoreReportGenerator boxScoreReportGenerator = _reportsGeneratorFactory.GetGenerator<AltavanReports.BoxScore.BoxScoreReportGenerator>();
            AltavanReports.PlayByPlay.PlayByPlayReportGenerator playByPlayReportGenerator = _reportsGeneratorFactory.GetGenerator<AltavanReports.PlayByPlay.PlayByPlayReportGenerator>();
            playByPlayReportGenerator.Filter = context.Filter;

            // The conference-record option is set once from the game setup and kept for every box
            // score page in the book.
            boxScoreReportGenerator.IncludeConferenceRecord = gameValue.GameSetup.IsConferenceGame;

            // The last started period gives the end of the full-game range and, when it is an
            // overtime, the end of the overtime section.
            var lastStartedPeriod = gameValue.GameState.LastStartedPeriod;

            // The first document is the full-game box score. Its range is computed from the period
            // length, the last started period and that period's finish time. The order of this
            // list is the page order of the merged book.
            List<PdfDocument> allDocuments = new List<PdfDocument> {
                PdfReader.Open(new MemoryStream(boxScoreReportGenerator.GenerateReport(new ReportContext {
                    FixtureId = context.FixtureId,
                    Language = context.Language,
                    NamesFormat = context.NamesFormat,
                    TimeRange = MatchTimeRange.GetFullMatchTimeRange(gameValue.GameSetup.GameRules.PeriodLength, lastStartedPeriod.Period, lastStartedPeriod.FinishTime),
                    TimeZone = context.TimeZone
                }).Bytes), PdfDocumentOpenMode.Import),
            };
            // Regulation period pages come right after the full-game box score.
            allDocuments.AddRange(GeneratePeriodReportsForGameBook(context.FixtureId, gameValue, context.NamesFormat, boxScoreReportGenerator, playByPlayReportGenerator, context.Language, context.TimeZone));

            // Only when play reached overtime are one extra play-by-play and one box score added,
            // each covering all overtimes together. Games that end in regulation skip this block.
            if (lastStartedPeriod.Period.IsOvertime)
            {
                // The range runs from the first overtime's start, marked by the overtime period
                // length, to the last started overtime's finish time. For example, a game ending
                // in the second overtime gives overtime 1 at its full length through overtime 2 at
                // its finish time.
                var overtimeRange = new MatchTimeRange
                {
                    From = new PeriodTime(1, true, gameValue.GameSetup.GameRules.OverTimePeriodLength),
                    To = new PeriodTime(lastStartedPeriod.Period.Number, true, lastStartedPeriod.FinishTime)
                };

                // The overtime play-by-play comes before the overtime box score, matching the
                // order used for each regulation period.
                allDocuments.Add(PdfReader.Open(new MemoryStream(playByPlayReportGenerator.GenerateReport(new ReportContext
                {
                    FixtureId = context.FixtureId,
                    Language = context.Language,
                    NamesFormat = context.NamesFormat,
                    TimeRange = overtimeRange,
                    TimeZone = context.TimeZone
                }).Bytes), PdfDocumentOpenMode.Import));

                allDocuments.Add(PdfReader.Open(new MemoryStream(boxScoreReportGenerator.GenerateReport(new ReportContext
                {
                    FixtureId = context.FixtureId,
                    Language = context.Language,
                    NamesFormat = context.NamesFormat,
                    TimeRange = overtimeRange,
                    TimeZone = context.TimeZone
                }).Bytes), PdfDocumentOpenMode.Import));
            }

            // Extra reports are appended last, in the order of AdditionalReportTypes. An
            // unsupported type throws and abandons the whole book.
            allDocuments.AddRange(GenerateAdditionalReportsForGameBook(context.FixtureId, context.NamesFormat, context.Language, context.AdditionalReportTypes, context.TimeZone));
            
            // Pages are copied into a new document. The sources were opened in PdfSharp's import
            // mode, which allows their pages to be added to another document.
            var resultPdf = MergePdfs(allDocuments);

            var stream = new MemoryStream();

            // The second argument closes the stream after saving. MemoryStream.ToArray still
            // returns the written bytes after the stream is closed.
            resultPdf.Save(stream, true);

            return new Report(ReportType.AltavanGameBook, ReportType.AltavanGameBook.Text(), stream.ToArray(), false);
        }

        /// <summary>
        /// Maps each requested type to one ALTAVAN report built with the same fixture, language,
        /// names format and time zone, and opens its bytes as an importable PDF. A duplicate type
        /// renders that report again, an empty array yields no documents, and a null array throws
        /// when the foreach enumerates it.
        /// </summary>
        private IEnumerable<PdfDocument> GenerateAdditionalReportsForGameBook(string fixtureId, NamesFormat nameFormat, QuadeTra.LiveStats.DataContracts.LanguageDto language, ReportType[] reportTypes, TimeZoneInfo timeZone)
        {
            IList<PdfDocument> reportsToMerge = new List<PdfDocument>();

            foreach (var reportType in reportTypes)
            {
                switch (reportType)
                {
                    case ReportType.AltavanShotAreas:
                        // The empty player-id arrays do not limit the report, because
                        // GenerateAltavanFullShotReport replaces them with all active players of each
                        // team. The full-shot entry asks for the shot-areas layout.
                        var fullShotReport = GenerateAltavanFullShotReport(new ShotReportContext
                        {
                            FixtureId = fixtureId,
                            Language = language,
                            NamesFormat = nameFormat,
                            Type = ShotReportType.ShotAreas,
                            TeamOnePlayerIds = Array.Empty<long>(),
                            TeamTwoPlayerIds = Array.Empty<long>(),
                            TimeZone = timeZone
                        });

                        reportsToMerge.Add(PdfReader.Open(new MemoryStream(fullShotReport.Bytes), PdfDocumentOpenMode.Import));

                        break;
                    case ReportType.AltavanShotChart:
                        // This uses the same full-game, all-active-players path as the full-shot
                        // entry but with the ALTAVAN shot-chart layout.
                        var shotChartReport = GenerateAltavanFullShotReport(new ShotReportContext
                        {
                            FixtureId = fixtureId,
                            Language = language,
                            NamesFormat = nameFormat,
                            Type = ShotReportType.AltavanShotChart,
                            TeamOnePlayerIds = Array.Empty<long>(),
                            TeamTwoPlayerIds = Array.Empty<long>(),
                            TimeZone = timeZone
                        });

                        reportsToMerge.Add(PdfReader.Open(new MemoryStream(shotChartReport.Bytes), PdfDocumentOpenMode.Import));

                        break;
                    // Line-up analysis and rotations summary both go through the ALTAVAN rotations
                    // method and differ only in RotationsReportType.
                    case ReportType.AltavanLineUpAnalysis:
                        var lineUpReport = GenerateAltavanRotationsReport(new RotationsReportContext
                        {
                            FixtureId = fixtureId,
                            Language = language,
                            NamesFormat = nameFormat,
                            Type = RotationsReportType.LineUp,
                            TimeZone = timeZone
                        });

                        reportsToMerge.Add(PdfReader.Open(new MemoryStream(lineUpReport.Bytes), PdfDocumentOpenMode.Import));

                        break;
                    case ReportType.AltavanRotationsSummary:

                        var report = GenerateAltavanRotationsReport(new RotationsReportContext
                        {
                            FixtureId = fixtureId,
                            Language = language,
                            NamesFormat = nameFormat,
                            Type = RotationsReportType.Rotations,
                            TimeZone = timeZone
                        });

                        reportsToMerge.Add(PdfReader.Open(new MemoryStream(report.Bytes), PdfDocumentOpenMode.Import));
                        break;

                    case ReportType.AltavanPlayerPlusMinus:
                        // No time range is set on this context, unlike the period pages of the
                        // book.
                        var playerPlusMinusReport = GenerateAltavanPlayerPlusMinusReport(new ReportContext
                        {
                            FixtureId = fixtureId,
                            Language = language,
                            NamesFormat = nameFormat,
                            TimeZone = timeZone
                        });

                        reportsToMerge.Add(PdfReader.Open(new MemoryStream(playerPlusMinusReport.Bytes), PdfDocumentOpenMode.Import));
                        break;

                    default:
                        // Any type not listed above throws, including the game-book type itself.
                        throw new UnsupportedReportTypeException($"Unsupported report type {reportType}");
                }
            }

            return reportsToMerge;
        }

        /// <summary>
        /// Builds pages for regulation periods numbered 1 to NumberOfPeriods. With four periods it
        /// returns ten documents: Q1 play-by-play, Q1 box, Q2 play-by-play, Q2 box, first-half box,
        /// Q3 play-by-play, Q3 box, Q4 play-by-play, Q4 box, second-half box. Any other count gets
        /// only two pages per period, and zero periods gives an empty list.
        /// </summary>
        private IEnumerable<PdfDocument> GeneratePeriodReportsForGameBook(string fixtureId, GameValue gameValue, NamesFormat nameFormat, AltavanReports.BoxScore.BoxScoreReportGenerator boxScoreReportGenerator, AltavanReports.PlayByPlay.PlayByPlayReportGenerator playByPlayReportGenerator, QuadeTra.LiveStats.DataContracts.LanguageDto reportLanguage, TimeZoneInfo timeZone)
        {
            List<PdfDocument> result = new List<PdfDocument>();

            var gameRules = gameValue.GameSetup.GameRules;
            for (int i = 0; i < gameRules.NumberOfPeriods; i++)
            {
                // The loop index starts at 0 while periods are numbered from 1.
                int period = i+1;
                // The overtime flag is false, so this looks up the regulation period with this
                // number. Overtimes are handled by the caller.
                PeriodInfoModel periodInfo = gameValue.GameState.GetPeriodInfo(new Period(period, false));
                // Passing the same period as both ends gives a range from that period's start to
                // its finish.
                MatchTimeRange matchTimeRange = GetGameBookChildReportRange(periodInfo, periodInfo);

                result.Add(PdfReader.Open(new MemoryStream(playByPlayReportGenerator.GenerateReport(new ReportContext
                {
                    FixtureId = fixtureId,
                    Language = reportLanguage,
                    NamesFormat = nameFormat,
                    TimeRange = matchTimeRange,
                    TimeZone = timeZone
                }).Bytes), PdfDocumentOpenMode.Import));
                result.Add(PdfReader.Open(new MemoryStream(boxScoreReportGenerator.GenerateReport(new ReportContext
                {
                    FixtureId = fixtureId,
                    Language = reportLanguage,
                    NamesFormat = nameFormat,
                    TimeRange = matchTimeRange,
                    TimeZone = timeZone
                }).Bytes), PdfDocumentOpenMode.Import));

                // Half summaries are built only for four-period games, after the second and fourth
                // quarters, so each follows that quarter's own box score.
                if (gameRules.NumberOfPeriods == 4)
                {
                    if (period == 2)
                    {
                        PeriodInfoModel firstQuarterInfo = gameValue.GameState.GetPeriodInfo(new Period(1, false));
                        PeriodInfoModel secondQuarterInfo = gameValue.GameState.GetPeriodInfo(new Period(2, false));
                        // This range covers quarter 1 at its start through quarter 2 at its finish
                        // time.
                        result.Add(PdfReader.Open(new MemoryStream(boxScoreReportGenerator.GenerateReport(new ReportContext
                        {
                            FixtureId = fixtureId,
                            Language = reportLanguage,
                            NamesFormat = nameFormat,
                            TimeRange = GetGameBookChildReportRange(firstQuarterInfo, secondQuarterInfo),
                            TimeZone = timeZone
                        }).Bytes), PdfDocumentOpenMode.Import));
                    }

                    if (period == 4)
                    {
                        PeriodInfoModel thirdQuarterInfo = gameValue.GameState.GetPeriodInfo(new Period(3, false));
                        PeriodInfoModel fourthQuarterInfo = gameValue.GameState.GetPeriodInfo(new Period(4, false));
                        // This range covers quarter 3 at its start through quarter 4 at its finish
                        // time.
                        result.Add(PdfReader.Open(new MemoryStream(boxScoreReportGenerator.GenerateReport(new ReportContext
                        {
                            FixtureId = fixtureId,
                            Language = reportLanguage,
                            NamesFormat = nameFormat,
                            TimeRange = GetGameBookChildReportRange(thirdQuarterInfo, fourthQuarterInfo),
                            TimeZone = timeZone
                        }).Bytes), PdfDocumentOpenMode.Import));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// From takes the first period's number and Length, and To takes the second period's number
        /// and FinishTime, both as non-overtime times. With quarters 1 and 2 this gives quarter 1
        /// at its length through quarter 2 at its finish time.
        /// </summary>
        private static MatchTimeRange GetGameBookChildReportRange(PeriodInfoModel from, PeriodInfoModel to)
        {
            return new MatchTimeRange {
                From = new PeriodTime(from.Period.Number, false, from.Length),
                To = new PeriodTime(to.Period.Number, false, to.FinishTime)
            };
        }

        /// <summary>
        /// Copies pages document by document in enumeration order into a fresh PdfDocument. An
        /// empty input yields a document with no pages.
        /// </summary>
        private static PdfDocument MergePdfs(IEnumerable<PdfDocument> pdfDocuments)
        {
            PdfDocument resultDocument = new PdfDocument();
            foreach (var pdfDocument in pdfDocuments)
            {
                for (int i = 0; i < pdfDocument.PageCount; i++)
                {
                    PdfPage page = pdfDocument.Pages[i];
                    resultDocument.AddPage(page);
                }
            }

            return resultDocument;
        }


        public Report GenerateAltavanBoxScoreReport(AltavanReports.BoxScore.BoxScoreReportContext context)
        {
            // The conference flag comes from the game setup, while the simple style comes from the
            // caller.
            bool isConferenceGame = _gameStateAggregator.GetAggregatedValue(context.FixtureId).GameSetup.IsConferenceGame;

            AltavanReports.BoxScore.BoxScoreReportGenerator generator = _reportsGeneratorFactory.GetGenerator<AltavanReports.BoxScore.BoxScoreReportGenerator>();

            generator.IncludeConferenceRecord = isConferenceGame;
            generator.IsSimpleStyle = context.IsSimpleStyle;

            var report = generator.GenerateReport(context);

            // IsSimpleStyle is set back to false after rendering. Any later use of this same
            // generator instance then starts in the non-simple style, which includes the game
            // book's box score pages if the factory returns it again. The conference flag is not
            // reset.
            generator.IsSimpleStyle = false;

            return report;
        }

        public Report GenerateAltavanPlayByPlayReport(PlayByPlayReportContext context)
        {
            AltavanReports.PlayByPlay.PlayByPlayReportGenerator generator = _reportsGeneratorFactory.GetGenerator<AltavanReports.PlayByPlay.PlayByPlayReportGenerator>();
            generator.Filter = context.Filter;

            return generator.GenerateReport(context);
        }
        public Report GenerateAltavanShotChartReport(ShotReportContext context)
        {
            GameValue gameValue = _gameStateAggregator.GetAggregatedValue(context.FixtureId);
            // The box score is limited to the context's time range, the same range the generator
            // receives through the context.
            BoxScoreModel boxScore = _boxScoreService.GetBoxScore(context.FixtureId, context.TimeRange);

            AltavanReports.ShotReports.ShotReportGenerator generator = _reportsGeneratorFactory.GetGenerator<AltavanReports.ShotReports.ShotReportGenerator>();
            generator.ShotReportType = context.Type;
            generator.Team1PlayerIds = context.TeamOnePlayerIds;
            generator.Team2PlayerIds = context.TeamTwoPlayerIds;
            generator.Show2Pointers = context.Show2Pointers;
            generator.Show3Pointers = context.Show3Pointers;
            generator.ShowMade = context.ShowMade;
            generator.ShowMissed = context.ShowMissed;
            // When the game has no GameInfo, the default ALTAVAN court layout is used.
            generator.CourtType = gameValue.GameSetup.GameInfo?.CourtType ?? CourtTypeDto.AltavanDefault;
            generator.Team1BoxScore = boxScore.Team1BoxScore;
            generator.Team2BoxScore = boxScore.Team2BoxScore;

            return generator.GenerateReport(context);
        }

        /// <summary>
        /// These are the same steps as the ALTAVAN shot chart method. Only the Type supplied by the
        /// caller differs.
        /// </summary>
        public Report GenerateAltavanShotAreasReport(ShotReportContext context)
        {
            GameValue gameValue = _gameStateAggregator.GetAggregatedValue(context.FixtureId);
            BoxScoreModel boxScore = _boxScoreService.GetBoxScore(context.FixtureId, context.TimeRange);

            AltavanReports.ShotReports.ShotReportGenerator generator = _reportsGeneratorFactory.GetGenerator<AltavanReports.ShotReports.ShotReportGenerator>();
            generator.ShotReportType = context.Type;
            generator.Team1PlayerIds = context.TeamOnePlayerIds;
            generator.Team2PlayerIds = context.TeamTwoPlayerIds;
            generator.Show2Pointers = context.Show2Pointers;
            generator.Show3Pointers = context.Show3Pointers;
            generator.ShowMade = context.ShowMade;
            generator.ShowMissed = context.ShowMissed;
            generator.CourtType = gameValue.GameSetup.GameInfo?.CourtType ?? CourtTypeDto.AltavanDefault;
            generator.Team1BoxScore = boxScore.Team1BoxScore;
            generator.Team2BoxScore = boxScore.Team2BoxScore;

            return generator.GenerateReport(context);
        }

        public Report GenerateAltavanFullShotReport(ShotReportContext context)
        {
            GameValue gameValue = _gameStateAggregator.GetAggregatedValue(context.FixtureId);
            // Unlike the chart and areas methods, no time range is passed here, so the box score
            // covers the whole game. The player ids come from the active rosters rather than from
            // the context. The game book uses this method for both shot layouts.
            BoxScoreModel boxScore = _boxScoreService.GetBoxScore(context.FixtureId);
            
            AltavanReports.ShotReports.ShotReportGenerator generator = _reportsGeneratorFactory.GetGenerator<AltavanReports.ShotReports.ShotReportGenerator>();
            generator.Team1PlayerIds = gameValue.GameSetup.TeamOne.Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray();
            generator.Team2PlayerIds = gameValue.GameSetup.TeamTwo.Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray();
            generator.ShotReportType = context.Type;
            generator.Show2Pointers = context.Show2Pointers;
            generator.Show3Pointers = context.Show3Pointers;
            generator.ShowMade = context.ShowMade;
            generator.ShowMissed = context.ShowMissed;
            generator.CourtType = gameValue.GameSetup.GameInfo?.CourtType ?? CourtTypeDto.AltavanDefault;
            generator.Team1BoxScore = boxScore.Team1BoxScore;
            generator.Team2BoxScore = boxScore.Team2BoxScore;

            return generator.GenerateReport(context);
        }

        public Report GenerateAltavanRotationsReport(RotationsReportContext context)
        {
            var generator = _reportsGeneratorFactory.GetGenerator<AltavanReports.Rotations.RotationsReportGenerator>();
            // The rotations type is copied from the context. The game book uses this method for
            // both line-up analysis and the rotations summary.
            generator.RotationsReportType = context.Type;

            return generator.GenerateReport(context);
        }

        public Report GenerateAltavanPlayerPlusMinusReport(ReportContext context)
        {
            return _reportsGeneratorFactory.GetGenerator<AltavanReports.PlayerPlusMinus.PlayerPlusMinusReportGenerator>().GenerateReport(context);
        }
    }
}
