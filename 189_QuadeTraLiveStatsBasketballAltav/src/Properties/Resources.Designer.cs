using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string Get(string key)
        {
            return ResourceManager.GetString(key, resourceCulture);
        }

        public static string BoxScoreAdvancedFieldGoals => Get("BoxScoreAdvancedFieldGoals");
        public static string BoxScoreAdvancedRebounds => Get("BoxScoreAdvancedRebounds");
        public static string BoxScoreAssistantCoatch => Get("BoxScoreAssistantCoatch");
        public static string BoxScoreAssists => Get("BoxScoreAssists");
        public static string BoxScoreAssistTurnoverRatio => Get("BoxScoreAssistTurnoverRatio");
        public static string BoxScoreBench => Get("BoxScoreBench");
        public static string BoxScoreBenchPoints => Get("BoxScoreBenchPoints");
        public static string BoxScoreBiggestLead => Get("BoxScoreBiggestLead");
        public static string BoxScoreBiggestScoringRun => Get("BoxScoreBiggestScoringRun");
        public static string BoxScoreBlocks => Get("BoxScoreBlocks");
        public static string BoxScoreBlocksAgainst => Get("BoxScoreBlocksAgainst");
        public static string BoxScoreBlocksFor => Get("BoxScoreBlocksFor");
        public static string BoxScoreCoach => Get("BoxScoreCoach");
        public static string BoxScoreDefensiveReboundMissedShotRatio => Get("BoxScoreDefensiveReboundMissedShotRatio");
        public static string BoxScoreDunks => Get("BoxScoreDunks");
        public static string BoxScoreEfficiency => Get("BoxScoreEfficiency");
        public static string BoxScoreFastBreakPoints => Get("BoxScoreFastBreakPoints");
        public static string BoxScoreFieldGoals => Get("BoxScoreFieldGoals");
        public static string BoxScoreFouls => Get("BoxScoreFouls");
        public static string BoxScoreFoulsDrawn => Get("BoxScoreFoulsDrawn");
        public static string BoxScoreFreeThrows => Get("BoxScoreFreeThrows");
        public static string BoxScoreLeadChanges => Get("BoxScoreLeadChanges");
        public static string BoxScoreLegend => Get("BoxScoreLegend");
        public static string BoxScoreLegendAssists => Get("BoxScoreLegendAssists");
        public static string BoxScoreLegendBlocksAgainst => Get("BoxScoreLegendBlocksAgainst");
        public static string BoxScoreLegendBlocksFor => Get("BoxScoreLegendBlocksFor");
        public static string BoxScoreLegendCaptain => Get("BoxScoreLegendCaptain");
        public static string BoxScoreLegendDefensiveRebounds => Get("BoxScoreLegendDefensiveRebounds");
        public static string BoxScoreLegendDNP => Get("BoxScoreLegendDNP");
        public static string BoxScoreLegendEfficiency => Get("BoxScoreLegendEfficiency");
        public static string BoxScoreLegendFoulsDrawn => Get("BoxScoreLegendFoulsDrawn");
        public static string BoxScoreLegendMadeAttempts => Get("BoxScoreLegendMadeAttempts");
        public static string BoxScoreLegendMin => Get("BoxScoreLegendMin");
        public static string BoxScoreLegendOffensiveRebounds => Get("BoxScoreLegendOffensiveRebounds");
        public static string BoxScoreLegendPersonalFouls => Get("BoxScoreLegendPersonalFouls");
        public static string BoxScoreLegendPlayingNo => Get("BoxScoreLegendPlayingNo");
        public static string BoxScoreLegendPlusMinus => Get("BoxScoreLegendPlusMinus");
        public static string BoxScoreLegendPoints => Get("BoxScoreLegendPoints");
        public static string BoxScoreLegendShootingPercentage => Get("BoxScoreLegendShootingPercentage");
        public static string BoxScoreLegendStarter => Get("BoxScoreLegendStarter");
        public static string BoxScoreLegendSteals => Get("BoxScoreLegendSteals");
        public static string BoxScoreLegendTotalRebounds => Get("BoxScoreLegendTotalRebounds");
        public static string BoxScoreLegendTurnovers => Get("BoxScoreLegendTurnovers");
        public static string BoxScoreMadeAttempts => Get("BoxScoreMadeAttempts");
        public static string BoxScoreMin => Get("BoxScoreMin");
        public static string BoxScoreName => Get("BoxScoreName");
        public static string BoxScoreNo => Get("BoxScoreNo");
        public static string BoxScoreOffensiveEfficiencyRating => Get("BoxScoreOffensiveEfficiencyRating");
        public static string BoxScoreOffensiveReboundMissedShotRatio => Get("BoxScoreOffensiveReboundMissedShotRatio");
        public static string BoxScoreOvertimePeriod => Get("BoxScoreOvertimePeriod");
        public static string BoxScorePersonalDrawnFoulsRatio => Get("BoxScorePersonalDrawnFoulsRatio");
        public static string BoxScorePersonalFouls => Get("BoxScorePersonalFouls");
        public static string BoxScorePlayerDidNoPlay => Get("BoxScorePlayerDidNoPlay");
        public static string BoxScorePoints => Get("BoxScorePoints");
        public static string BoxScorePointsFromTurnover => Get("BoxScorePointsFromTurnover");
        public static string BoxScorePointsInThePaint => Get("BoxScorePointsInThePaint");
        public static string BoxScorePointsPerMinnute => Get("BoxScorePointsPerMinnute");
        public static string BoxScoreRebounds => Get("BoxScoreRebounds");
        public static string BoxScoreReboundsDefensive => Get("BoxScoreReboundsDefensive");
        public static string BoxScoreReboundsOffensive => Get("BoxScoreReboundsOffensive");
        public static string BoxScoreReboundsTotal => Get("BoxScoreReboundsTotal");
        public static string BoxScoreRegularPeriod => Get("BoxScoreRegularPeriod");
        public static string BoxScoreSecondChancePoints => Get("BoxScoreSecondChancePoints");
        public static string BoxScoreStarters => Get("BoxScoreStarters");
        public static string BoxScoreSteals => Get("BoxScoreSteals");
        public static string BoxScoreStealTurnoverRatio => Get("BoxScoreStealTurnoverRatio");
        public static string BoxScoreTeamCoach => Get("BoxScoreTeamCoach");
        public static string BoxScoreThreePoints => Get("BoxScoreThreePoints");
        public static string BoxScoreTimesTied => Get("BoxScoreTimesTied");
        public static string BoxScoreTimeWithLead => Get("BoxScoreTimeWithLead");
        public static string BoxScoreTotalReboundAllReboundRatio => Get("BoxScoreTotalReboundAllReboundRatio");
        public static string BoxScoreTotals => Get("BoxScoreTotals");
        public static string BoxScoreTurnovers => Get("BoxScoreTurnovers");
        public static string BoxScoreTwoPoints => Get("BoxScoreTwoPoints");
        public static string DefaultPrinterIsNotSelected => Get("DefaultPrinterIsNotSelected");
        public static string LineUpAnalysis => Get("LineUpAnalysis");
        public static string LineUpAnalysisPointsPerMinute => Get("LineUpAnalysisPointsPerMinute");
        public static string LineUpAnalysisRotationsSummaryAssists => Get("LineUpAnalysisRotationsSummaryAssists");
        public static string LineUpAnalysisRotationsSummaryLineUp => Get("LineUpAnalysisRotationsSummaryLineUp");
        public static string LineUpAnalysisRotationsSummaryRebounds => Get("LineUpAnalysisRotationsSummaryRebounds");
        public static string LineUpAnalysisRotationsSummaryScore => Get("LineUpAnalysisRotationsSummaryScore");
        public static string LineUpAnalysisRotationsSummaryScoreDiff => Get("LineUpAnalysisRotationsSummaryScoreDiff");
        public static string LineUpAnalysisRotationsSummarySteals => Get("LineUpAnalysisRotationsSummarySteals");
        public static string LineUpAnalysisRotationsSummaryTurnover => Get("LineUpAnalysisRotationsSummaryTurnover");
        public static string LineUpAnalysisTime => Get("LineUpAnalysisTime");
        public static string OvertimePeriodAbbreviation => Get("OvertimePeriodAbbreviation");
        public static string PlayByPlayDiff => Get("PlayByPlayDiff");
        public static string PlayByPlayGameTime => Get("PlayByPlayGameTime");
        public static string PlayByPlayOvertime => Get("PlayByPlayOvertime");
        public static string PlayByPlayQuater => Get("PlayByPlayQuater");
        public static string PlayByPlayQuaterStarters => Get("PlayByPlayQuaterStarters");
        public static string PlayByPlayScore => Get("PlayByPlayScore");
        public static string PlayerPlusMinusAssists => Get("PlayerPlusMinusAssists");
        public static string PlayerPlusMinusMinutes => Get("PlayerPlusMinusMinutes");
        public static string PlayerPlusMinusName => Get("PlayerPlusMinusName");
        public static string PlayerPlusMinusNo => Get("PlayerPlusMinusNo");
        public static string PlayerPlusMinusOff => Get("PlayerPlusMinusOff");
        public static string PlayerPlusMinusOn => Get("PlayerPlusMinusOn");
        public static string PlayerPlusMinusPointsDifference => Get("PlayerPlusMinusPointsDifference");
        public static string PlayerPlusMinusPointsPerMinute => Get("PlayerPlusMinusPointsPerMinute");
        public static string PlayerPlusMinusRebounds => Get("PlayerPlusMinusRebounds");
        public static string PlayerPlusMinusScore => Get("PlayerPlusMinusScore");
        public static string PlayerPlusMinusSteals => Get("PlayerPlusMinusSteals");
        public static string PlayerPlusMinusTurnovers => Get("PlayerPlusMinusTurnovers");
        public static string PlayingPositionCentreLong => Get("PlayingPositionCentreLong");
        public static string PlayingPositionCentreShort => Get("PlayingPositionCentreShort");
        public static string PlayingPositionForwardLong => Get("PlayingPositionForwardLong");
        public static string PlayingPositionForwardShort => Get("PlayingPositionForwardShort");
        public static string PlayingPositionGuardLong => Get("PlayingPositionGuardLong");
        public static string PlayingPositionGuardShort => Get("PlayingPositionGuardShort");
        public static string PlayingPositionPointGuardLong => Get("PlayingPositionPointGuardLong");
        public static string PlayingPositionPointGuardShort => Get("PlayingPositionPointGuardShort");
        public static string PlayingPositionPowerForwardLong => Get("PlayingPositionPowerForwardLong");
        public static string PlayingPositionPowerForwardShort => Get("PlayingPositionPowerForwardShort");
        public static string PlayingPositionShootingGuardLong => Get("PlayingPositionShootingGuardLong");
        public static string PlayingPositionShootingGuardShort => Get("PlayingPositionShootingGuardShort");
        public static string PlayingPositionSmallForwardLong => Get("PlayingPositionSmallForwardLong");
        public static string PlayingPositionSmallForwardShort => Get("PlayingPositionSmallForwardShort");
        public static string QuarterByQuarterScoringPlayerName => Get("QuarterByQuarterScoringPlayerName");
        public static string QuarterByQuarterScoringPlayerNo => Get("QuarterByQuarterScoringPlayerNo");
        public static string QuarterByQuarterScoringPlayerPosition => Get("QuarterByQuarterScoringPlayerPosition");
        public static string QuarterByQuarterScoringPlayerTotal => Get("QuarterByQuarterScoringPlayerTotal");
        public static string QuarterByQuarterScoringQuarters => Get("QuarterByQuarterScoringQuarters");
        public static string QuarterByQuarterScoringQuarterScores => Get("QuarterByQuarterScoringQuarterScores");
        public static string RegulaPeriodAbbreviation => Get("RegulaPeriodAbbreviation");
        public static string ReportHaederUmpire => Get("ReportHaederUmpire");
        public static string ReportHeadedAttendance => Get("ReportHeadedAttendance");
        public static string ReportHeadedGameDuration => Get("ReportHeadedGameDuration");
        public static string ReportHeadedReferee => Get("ReportHeadedReferee");
        public static string ReportHeadedReportGenerated => Get("ReportHeadedReportGenerated");
        public static string ReportHeaderCommisioner => Get("ReportHeaderCommisioner");
        public static string ReportHeaderGameNo => Get("ReportHeaderGameNo");
        public static string ReportHeaderScoringByInterval => Get("ReportHeaderScoringByInterval");
        public static string ReportHeaderStartTime => Get("ReportHeaderStartTime");
        public static string ReportTypeAdvancedBoxScore => Get("ReportTypeAdvancedBoxScore");
        public static string ReportTypeBoxScore => Get("ReportTypeBoxScore");
        public static string ReportTypeAltavelBoxScore => Get("ReportTypeAltavelBoxScore");
        public static string ReportTypePlayByPlay => Get("ReportTypePlayByPlay");
        public static string ReportTypePlayByPlayScoring => Get("ReportTypePlayByPlayScoring");
        public static string ReportTypePlayerEvaluation => Get("ReportTypePlayerEvaluation");
        public static string ReportTypePlayerPlusMinus => Get("ReportTypePlayerPlusMinus");
        public static string ReportTypeQuarterByQuarterScoring => Get("ReportTypeQuarterByQuarterScoring");
        public static string ReportTypeStartList => Get("ReportTypeStartList");
        public static string RotationsSummary => Get("RotationsSummary");
        public static string RotationsSummaryPeriodOff => Get("RotationsSummaryPeriodOff");
        public static string RotationsSummaryPeriodOn => Get("RotationsSummaryPeriodOn");
        public static string RotationsSummaryTimeOff => Get("RotationsSummaryTimeOff");
        public static string RotationsSummaryTimeOn => Get("RotationsSummaryTimeOn");
        public static string RotationsSummaryTimeOnCourt => Get("RotationsSummaryTimeOnCourt");
        public static string Scoresheet => Get("Scoresheet");
        public static string Scoresheet24SecondOperator => Get("Scoresheet24SecondOperator");
        public static string ScoresheetAssistantCoach => Get("ScoresheetAssistantCoach");
        public static string ScoresheetAssistantScorer => Get("ScoresheetAssistantScorer");
        public static string ScoresheetCaptainsProtest => Get("ScoresheetCaptainsProtest");
        public static string ScoresheetCoach => Get("ScoresheetCoach");
        public static string ScoresheetCompetition => Get("ScoresheetCompetition");
        public static string ScoresheetDate => Get("ScoresheetDate");
        public static string ScoresheetExtraPeriods => Get("ScoresheetExtraPeriods");
        public static string ScoresheetAltavelHeadingLineOne => Get("ScoresheetAltavelHeadingLineOne");
        public static string ScoresheetAltavelHeadingLineTwo => Get("ScoresheetAltavelHeadingLineTwo");
        public static string ScoresheetFinalScore => Get("ScoresheetFinalScore");
        public static string ScoresheetFouls => Get("ScoresheetFouls");
        public static string ScoresheetGameNo => Get("ScoresheetGameNo");
        public static string ScoresheetLicenseNo => Get("ScoresheetLicenseNo");
        public static string ScoresheetNameOfWinningTeam => Get("ScoresheetNameOfWinningTeam");
        public static string ScoresheetNo => Get("ScoresheetNo");
        public static string ScoresheetPeriod => Get("ScoresheetPeriod");
        public static string ScoresheetPlace => Get("ScoresheetPlace");
        public static string ScoresheetPlayerIn => Get("ScoresheetPlayerIn");
        public static string ScoresheetPlayers => Get("ScoresheetPlayers");
        public static string ScoresheetReferee => Get("ScoresheetReferee");
        public static string ScoresheetRunningScore => Get("ScoresheetRunningScore");
        public static string ScoresheetScorer => Get("ScoresheetScorer");
        public static string ScoresheetScores => Get("ScoresheetScores");
        public static string ScoresheetTeamA => Get("ScoresheetTeamA");
        public static string ScoresheetTeamB => Get("ScoresheetTeamB");
        public static string ScoresheetTeamFouls => Get("ScoresheetTeamFouls");
        public static string ScoresheetTime => Get("ScoresheetTime");
        public static string ScoresheetTimeouts => Get("ScoresheetTimeouts");
        public static string ScoresheetTimer => Get("ScoresheetTimer");
        public static string ScoresheetTitle => Get("ScoresheetTitle");
        public static string ScoresheetUmpire1 => Get("ScoresheetUmpire1");
        public static string ScoresheetUmpire2 => Get("ScoresheetUmpire2");
        public static string ShotAreas => Get("ShotAreas");
        public static string ShotChart => Get("ShotChart");
        public static string ShotChart2Pt => Get("ShotChart2Pt");
        public static string ShotChart3Pt => Get("ShotChart3Pt");
        public static string ShotChartAll => Get("ShotChartAll");
        public static string ShotChartFgTypes => Get("ShotChartFgTypes");
        public static string ShotChartMade => Get("ShotChartMade");
        public static string ShotChartMissed => Get("ShotChartMissed");
        public static string ShotChartPlayers => Get("ShotChartPlayers");
        public static string ShotChartResults => Get("ShotChartResults");
        public static string ShotChartTimeRange => Get("ShotChartTimeRange");
        public static string StartingListAge => Get("StartingListAge");
        public static string StartingListAssistsPerGameLong => Get("StartingListAssistsPerGameLong");
        public static string StartingListAssistsPerGameShort => Get("StartingListAssistsPerGameShort");
        public static string StartingListFieldGoalsLong => Get("StartingListFieldGoalsLong");
        public static string StartingListFieldGoalsShort => Get("StartingListFieldGoalsShort");
        public static string StartingListFreeThrowsLong => Get("StartingListFreeThrowsLong");
        public static string StartingListFreeThrowsShort => Get("StartingListFreeThrowsShort");
        public static string StartingListGamesPlayedLong => Get("StartingListGamesPlayedLong");
        public static string StartingListGamesPlayedShort => Get("StartingListGamesPlayedShort");
        public static string StartingListGameStatistics => Get("StartingListGameStatistics");
        public static string StartingListHeight => Get("StartingListHeight");
        public static string StartingListMinnutesPerGameLong => Get("StartingListMinnutesPerGameLong");
        public static string StartingListMinnutesPerGameShort => Get("StartingListMinnutesPerGameShort");
        public static string StartingListName => Get("StartingListName");
        public static string StartingListPlayingPosition => Get("StartingListPlayingPosition");
        public static string StartingListPlusMinusLong => Get("StartingListPlusMinusLong");
        public static string StartingListPlusMinusShort => Get("StartingListPlusMinusShort");
        public static string StartingListPointsPerGameLong => Get("StartingListPointsPerGameLong");
        public static string StartingListPointsPerGameShort => Get("StartingListPointsPerGameShort");
        public static string StartingListReboundsPerGameLong => Get("StartingListReboundsPerGameLong");
        public static string StartingListReboundsPerGameShort => Get("StartingListReboundsPerGameShort");
        public static string StartingListShirtNoLong => Get("StartingListShirtNoLong");
        public static string StartingListShirtNoShort => Get("StartingListShirtNoShort");
        public static string StartingListTeam => Get("StartingListTeam");
        public static string StartingListThreePointsLong => Get("StartingListThreePointsLong");
        public static string StartingListThreePointsShort => Get("StartingListThreePointsShort");
    }
}
