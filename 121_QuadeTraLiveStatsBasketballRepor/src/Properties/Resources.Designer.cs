namespace QuadeTra.LiveStats.Basketball.ReportingService.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeTra.LiveStats.Basketball.ReportingService.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BlowUpChart {
            get {
                return ResourceManager.GetString("BlowUpChart", resourceCulture);
            }
        }
        
        public static string BoxScoreAdvancedFieldGoals {
            get {
                return ResourceManager.GetString("BoxScoreAdvancedFieldGoals", resourceCulture);
            }
        }
        
        public static string BoxScoreAdvancedRebounds {
            get {
                return ResourceManager.GetString("BoxScoreAdvancedRebounds", resourceCulture);
            }
        }
        
        public static string BoxScoreAgainst {
            get {
                return ResourceManager.GetString("BoxScoreAgainst", resourceCulture);
            }
        }
        
        public static string BoxScoreAssistantCoatch {
            get {
                return ResourceManager.GetString("BoxScoreAssistantCoatch", resourceCulture);
            }
        }
        
        public static string BoxScoreAssists {
            get {
                return ResourceManager.GetString("BoxScoreAssists", resourceCulture);
            }
        }
        
        public static string BoxScoreAssistTurnoverRatio {
            get {
                return ResourceManager.GetString("BoxScoreAssistTurnoverRatio", resourceCulture);
            }
        }
        
        public static string BoxScoreBench {
            get {
                return ResourceManager.GetString("BoxScoreBench", resourceCulture);
            }
        }
        
        public static string BoxScoreBenchPoints {
            get {
                return ResourceManager.GetString("BoxScoreBenchPoints", resourceCulture);
            }
        }
        
        public static string BoxScoreBiggestLead {
            get {
                return ResourceManager.GetString("BoxScoreBiggestLead", resourceCulture);
            }
        }
        
        public static string BoxScoreBiggestLeadScore {
            get {
                return ResourceManager.GetString("BoxScoreBiggestLeadScore", resourceCulture);
            }
        }
        
        public static string BoxScoreBiggestScoringRun {
            get {
                return ResourceManager.GetString("BoxScoreBiggestScoringRun", resourceCulture);
            }
        }
        
        public static string BoxScoreBlocks {
            get {
                return ResourceManager.GetString("BoxScoreBlocks", resourceCulture);
            }
        }
        
        public static string BoxScoreBlocksAgainst {
            get {
                return ResourceManager.GetString("BoxScoreBlocksAgainst", resourceCulture);
            }
        }
        
        public static string BoxScoreBlocksFor {
            get {
                return ResourceManager.GetString("BoxScoreBlocksFor", resourceCulture);
            }
        }
        
        public static string BoxScoreCoach {
            get {
                return ResourceManager.GetString("BoxScoreCoach", resourceCulture);
            }
        }
        
        public static string BoxScoreDefensive {
            get {
                return ResourceManager.GetString("BoxScoreDefensive", resourceCulture);
            }
        }
        
        public static string BoxScoreDefensiveReboundMissedShotRatio {
            get {
                return ResourceManager.GetString("BoxScoreDefensiveReboundMissedShotRatio", resourceCulture);
            }
        }
        
        public static string BoxScoreDunks {
            get {
                return ResourceManager.GetString("BoxScoreDunks", resourceCulture);
            }
        }
        
        public static string BoxScoreEfficiency {
            get {
                return ResourceManager.GetString("BoxScoreEfficiency", resourceCulture);
            }
        }
        
        public static string BoxScoreFastBreakPoints {
            get {
                return ResourceManager.GetString("BoxScoreFastBreakPoints", resourceCulture);
            }
        }
        
        public static string BoxScoreFastBreakPointsFromTurnovers {
            get {
                return ResourceManager.GetString("BoxScoreFastBreakPointsFromTurnovers", resourceCulture);
            }
        }
        
        public static string BoxScoreFieldGoals {
            get {
                return ResourceManager.GetString("BoxScoreFieldGoals", resourceCulture);
            }
        }
        
        public static string BoxScoreFirstHalf {
            get {
                return ResourceManager.GetString("BoxScoreFirstHalf", resourceCulture);
            }
        }
        
        public static string BoxScoreFor {
            get {
                return ResourceManager.GetString("BoxScoreFor", resourceCulture);
            }
        }
        
        public static string BoxScoreFouls {
            get {
                return ResourceManager.GetString("BoxScoreFouls", resourceCulture);
            }
        }
        
        public static string BoxScoreFoulsAbbr {
            get {
                return ResourceManager.GetString("BoxScoreFoulsAbbr", resourceCulture);
            }
        }
        
        public static string BoxScoreFoulsAgainst {
            get {
                return ResourceManager.GetString("BoxScoreFoulsAgainst", resourceCulture);
            }
        }
        
        public static string BoxScoreFoulsDrawn {
            get {
                return ResourceManager.GetString("BoxScoreFoulsDrawn", resourceCulture);
            }
        }
        
        public static string BoxScoreFreeThrows {
            get {
                return ResourceManager.GetString("BoxScoreFreeThrows", resourceCulture);
            }
        }
        
        public static string BoxScoreLeadChanges {
            get {
                return ResourceManager.GetString("BoxScoreLeadChanges", resourceCulture);
            }
        }
        
        public static string BoxScoreLegend {
            get {
                return ResourceManager.GetString("BoxScoreLegend", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendAssists {
            get {
                return ResourceManager.GetString("BoxScoreLegendAssists", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendBlocksAgainst {
            get {
                return ResourceManager.GetString("BoxScoreLegendBlocksAgainst", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendBlocksFor {
            get {
                return ResourceManager.GetString("BoxScoreLegendBlocksFor", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendCaptain {
            get {
                return ResourceManager.GetString("BoxScoreLegendCaptain", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendDefensiveRebounds {
            get {
                return ResourceManager.GetString("BoxScoreLegendDefensiveRebounds", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendDNP {
            get {
                return ResourceManager.GetString("BoxScoreLegendDNP", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendEfficiency {
            get {
                return ResourceManager.GetString("BoxScoreLegendEfficiency", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendFoulsDrawn {
            get {
                return ResourceManager.GetString("BoxScoreLegendFoulsDrawn", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendMadeAttempts {
            get {
                return ResourceManager.GetString("BoxScoreLegendMadeAttempts", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendMin {
            get {
                return ResourceManager.GetString("BoxScoreLegendMin", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendOffensiveRebounds {
            get {
                return ResourceManager.GetString("BoxScoreLegendOffensiveRebounds", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendPersonalFouls {
            get {
                return ResourceManager.GetString("BoxScoreLegendPersonalFouls", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendPlayingNo {
            get {
                return ResourceManager.GetString("BoxScoreLegendPlayingNo", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendPlusMinus {
            get {
                return ResourceManager.GetString("BoxScoreLegendPlusMinus", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendPoints {
            get {
                return ResourceManager.GetString("BoxScoreLegendPoints", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendShootingPercentage {
            get {
                return ResourceManager.GetString("BoxScoreLegendShootingPercentage", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendSportClass {
            get {
                return ResourceManager.GetString("BoxScoreLegendSportClass", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendStarter {
            get {
                return ResourceManager.GetString("BoxScoreLegendStarter", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendSteals {
            get {
                return ResourceManager.GetString("BoxScoreLegendSteals", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendTotalRebounds {
            get {
                return ResourceManager.GetString("BoxScoreLegendTotalRebounds", resourceCulture);
            }
        }
        
        public static string BoxScoreLegendTurnovers {
            get {
                return ResourceManager.GetString("BoxScoreLegendTurnovers", resourceCulture);
            }
        }
        
        public static string BoxScoreMadeAttempts {
            get {
                return ResourceManager.GetString("BoxScoreMadeAttempts", resourceCulture);
            }
        }
        
        public static string BoxScoreMin {
            get {
                return ResourceManager.GetString("BoxScoreMin", resourceCulture);
            }
        }
        
        public static string BoxScoreName {
            get {
                return ResourceManager.GetString("BoxScoreName", resourceCulture);
            }
        }
        
        public static string BoxScoreNo {
            get {
                return ResourceManager.GetString("BoxScoreNo", resourceCulture);
            }
        }
        
        public static string BoxScoreOffensive {
            get {
                return ResourceManager.GetString("BoxScoreOffensive", resourceCulture);
            }
        }
        
        public static string BoxScoreOffensiveEfficiencyRating {
            get {
                return ResourceManager.GetString("BoxScoreOffensiveEfficiencyRating", resourceCulture);
            }
        }
        
        public static string BoxScoreOffensiveReboundMissedShotRatio {
            get {
                return ResourceManager.GetString("BoxScoreOffensiveReboundMissedShotRatio", resourceCulture);
            }
        }
        
        public static string BoxScoreOvertimePeriod {
            get {
                return ResourceManager.GetString("BoxScoreOvertimePeriod", resourceCulture);
            }
        }
        
        public static string BoxScorePersonalDrawnFoulsRatio {
            get {
                return ResourceManager.GetString("BoxScorePersonalDrawnFoulsRatio", resourceCulture);
            }
        }
        
        public static string BoxScorePersonalFouls {
            get {
                return ResourceManager.GetString("BoxScorePersonalFouls", resourceCulture);
            }
        }
        
        public static string BoxScorePlayerDidNoPlay {
            get {
                return ResourceManager.GetString("BoxScorePlayerDidNoPlay", resourceCulture);
            }
        }
        
        public static string BoxScorePoints {
            get {
                return ResourceManager.GetString("BoxScorePoints", resourceCulture);
            }
        }
        
        public static string BoxScorePointsFromTurnover {
            get {
                return ResourceManager.GetString("BoxScorePointsFromTurnover", resourceCulture);
            }
        }
        
        public static string BoxScorePointsInThePaint {
            get {
                return ResourceManager.GetString("BoxScorePointsInThePaint", resourceCulture);
            }
        }
        
        public static string BoxScorePointsPerMinnute {
            get {
                return ResourceManager.GetString("BoxScorePointsPerMinnute", resourceCulture);
            }
        }
        
        public static string BoxScorePointsPerPossession {
            get {
                return ResourceManager.GetString("BoxScorePointsPerPossession", resourceCulture);
            }
        }
        
        public static string BoxScoreRebounds {
            get {
                return ResourceManager.GetString("BoxScoreRebounds", resourceCulture);
            }
        }
        
        public static string BoxScoreReboundsDefensive {
            get {
                return ResourceManager.GetString("BoxScoreReboundsDefensive", resourceCulture);
            }
        }
        
        public static string BoxScoreReboundsOffensive {
            get {
                return ResourceManager.GetString("BoxScoreReboundsOffensive", resourceCulture);
            }
        }
        
        public static string BoxScoreReboundsTotal {
            get {
                return ResourceManager.GetString("BoxScoreReboundsTotal", resourceCulture);
            }
        }
        
        public static string BoxScoreRegularPeriod {
            get {
                return ResourceManager.GetString("BoxScoreRegularPeriod", resourceCulture);
            }
        }
        
        public static string BoxScoreSecondChancePoints {
            get {
                return ResourceManager.GetString("BoxScoreSecondChancePoints", resourceCulture);
            }
        }
        
        public static string BoxScoreSecondHalf {
            get {
                return ResourceManager.GetString("BoxScoreSecondHalf", resourceCulture);
            }
        }
        
        public static string BoxScoreSportClass {
            get {
                return ResourceManager.GetString("BoxScoreSportClass", resourceCulture);
            }
        }
        
        public static string BoxScoreStarters {
            get {
                return ResourceManager.GetString("BoxScoreStarters", resourceCulture);
            }
        }
        
        public static string BoxScoreSteals {
            get {
                return ResourceManager.GetString("BoxScoreSteals", resourceCulture);
            }
        }
        
        public static string BoxScoreStealTurnoverRatio {
            get {
                return ResourceManager.GetString("BoxScoreStealTurnoverRatio", resourceCulture);
            }
        }
        
        public static string BoxScoreTeamCoach {
            get {
                return ResourceManager.GetString("BoxScoreTeamCoach", resourceCulture);
            }
        }
        
        public static string BoxScoreThreePoints {
            get {
                return ResourceManager.GetString("BoxScoreThreePoints", resourceCulture);
            }
        }
        
        public static string BoxScoreTimesTied {
            get {
                return ResourceManager.GetString("BoxScoreTimesTied", resourceCulture);
            }
        }
        
        public static string BoxScoreTimeWithLead {
            get {
                return ResourceManager.GetString("BoxScoreTimeWithLead", resourceCulture);
            }
        }
        
        public static string BoxScoreTotal {
            get {
                return ResourceManager.GetString("BoxScoreTotal", resourceCulture);
            }
        }
        
        public static string BoxScoreTotalReboundAllReboundRatio {
            get {
                return ResourceManager.GetString("BoxScoreTotalReboundAllReboundRatio", resourceCulture);
            }
        }
        
        public static string BoxScoreTotals {
            get {
                return ResourceManager.GetString("BoxScoreTotals", resourceCulture);
            }
        }
        
        public static string BoxScoreTurnovers {
            get {
                return ResourceManager.GetString("BoxScoreTurnovers", resourceCulture);
            }
        }
        
        public static string BoxScoreTwoPoints {
            get {
                return ResourceManager.GetString("BoxScoreTwoPoints", resourceCulture);
            }
        }
        
        public static string BoxScoreTwoPointsInsideThePaint {
            get {
                return ResourceManager.GetString("BoxScoreTwoPointsInsideThePaint", resourceCulture);
            }
        }
        
        public static string BoxScoreTwoPointsOutsideThePaint {
            get {
                return ResourceManager.GetString("BoxScoreTwoPointsOutsideThePaint", resourceCulture);
            }
        }
        
        public static string DefaultPrinterIsNotSelected {
            get {
                return ResourceManager.GetString("DefaultPrinterIsNotSelected", resourceCulture);
            }
        }
        
        public static string FirstHalfAbbreviation {
            get {
                return ResourceManager.GetString("FirstHalfAbbreviation", resourceCulture);
            }
        }
        
        public static string GameEndedAt {
            get {
                return ResourceManager.GetString("GameEndedAt", resourceCulture);
            }
        }
        
        public static string JumpballTapOff {
            get {
                return ResourceManager.GetString("JumpballTapOff", resourceCulture);
            }
        }
        
        public static string LineUpAnalysis {
            get {
                return ResourceManager.GetString("LineUpAnalysis", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisPointsPerMinute {
            get {
                return ResourceManager.GetString("LineUpAnalysisPointsPerMinute", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryAssists {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryAssists", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryLineUp {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryLineUp", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryPointsPerPossession {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryPointsPerPossession", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryRebounds {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryRebounds", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryScore {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryScore", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryScoreDiff {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryScoreDiff", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummarySteals {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummarySteals", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisRotationsSummaryTurnover {
            get {
                return ResourceManager.GetString("LineUpAnalysisRotationsSummaryTurnover", resourceCulture);
            }
        }
        
        public static string LineUpAnalysisTime {
            get {
                return ResourceManager.GetString("LineUpAnalysisTime", resourceCulture);
            }
        }
        
        public static string OvertimePeriodAbbreviation {
            get {
                return ResourceManager.GetString("OvertimePeriodAbbreviation", resourceCulture);
            }
        }
        
        public static string PlayByPlayDiff {
            get {
                return ResourceManager.GetString("PlayByPlayDiff", resourceCulture);
            }
        }
        
        public static string PlayByPlayGameTime {
            get {
                return ResourceManager.GetString("PlayByPlayGameTime", resourceCulture);
            }
        }
        
        public static string PlayByPlayOvertime {
            get {
                return ResourceManager.GetString("PlayByPlayOvertime", resourceCulture);
            }
        }
        
        public static string PlayByPlayQuater {
            get {
                return ResourceManager.GetString("PlayByPlayQuater", resourceCulture);
            }
        }
        
        public static string PlayByPlayQuaterStarters {
            get {
                return ResourceManager.GetString("PlayByPlayQuaterStarters", resourceCulture);
            }
        }
        
        public static string PlayByPlayScore {
            get {
                return ResourceManager.GetString("PlayByPlayScore", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusAssists {
            get {
                return ResourceManager.GetString("PlayerPlusMinusAssists", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusMinutes {
            get {
                return ResourceManager.GetString("PlayerPlusMinusMinutes", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusName {
            get {
                return ResourceManager.GetString("PlayerPlusMinusName", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusNo {
            get {
                return ResourceManager.GetString("PlayerPlusMinusNo", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusOff {
            get {
                return ResourceManager.GetString("PlayerPlusMinusOff", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusOn {
            get {
                return ResourceManager.GetString("PlayerPlusMinusOn", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusPointsDifference {
            get {
                return ResourceManager.GetString("PlayerPlusMinusPointsDifference", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusPointsPerMinute {
            get {
                return ResourceManager.GetString("PlayerPlusMinusPointsPerMinute", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusRebounds {
            get {
                return ResourceManager.GetString("PlayerPlusMinusRebounds", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusScore {
            get {
                return ResourceManager.GetString("PlayerPlusMinusScore", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusSteals {
            get {
                return ResourceManager.GetString("PlayerPlusMinusSteals", resourceCulture);
            }
        }
        
        public static string PlayerPlusMinusTurnovers {
            get {
                return ResourceManager.GetString("PlayerPlusMinusTurnovers", resourceCulture);
            }
        }
        
        public static string PlayingPositionCentreLong {
            get {
                return ResourceManager.GetString("PlayingPositionCentreLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionCentreShort {
            get {
                return ResourceManager.GetString("PlayingPositionCentreShort", resourceCulture);
            }
        }
        
        public static string PlayingPositionForwardLong {
            get {
                return ResourceManager.GetString("PlayingPositionForwardLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionForwardShort {
            get {
                return ResourceManager.GetString("PlayingPositionForwardShort", resourceCulture);
            }
        }
        
        public static string PlayingPositionGuardLong {
            get {
                return ResourceManager.GetString("PlayingPositionGuardLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionGuardShort {
            get {
                return ResourceManager.GetString("PlayingPositionGuardShort", resourceCulture);
            }
        }
        
        public static string PlayingPositionPointGuardLong {
            get {
                return ResourceManager.GetString("PlayingPositionPointGuardLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionPointGuardShort {
            get {
                return ResourceManager.GetString("PlayingPositionPointGuardShort", resourceCulture);
            }
        }
        
        public static string PlayingPositionPowerForwardLong {
            get {
                return ResourceManager.GetString("PlayingPositionPowerForwardLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionPowerForwardShort {
            get {
                return ResourceManager.GetString("PlayingPositionPowerForwardShort", resourceCulture);
            }
        }
        
        public static string PlayingPositionShootingGuardLong {
            get {
                return ResourceManager.GetString("PlayingPositionShootingGuardLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionShootingGuardShort {
            get {
                return ResourceManager.GetString("PlayingPositionShootingGuardShort", resourceCulture);
            }
        }
        
        public static string PlayingPositionSmallForwardLong {
            get {
                return ResourceManager.GetString("PlayingPositionSmallForwardLong", resourceCulture);
            }
        }
        
        public static string PlayingPositionSmallForwardShort {
            get {
                return ResourceManager.GetString("PlayingPositionSmallForwardShort", resourceCulture);
            }
        }
        
        public static string QuarterByQuarterScoringPlayerName {
            get {
                return ResourceManager.GetString("QuarterByQuarterScoringPlayerName", resourceCulture);
            }
        }
        
        public static string QuarterByQuarterScoringPlayerNo {
            get {
                return ResourceManager.GetString("QuarterByQuarterScoringPlayerNo", resourceCulture);
            }
        }
        
        public static string QuarterByQuarterScoringPlayerPosition {
            get {
                return ResourceManager.GetString("QuarterByQuarterScoringPlayerPosition", resourceCulture);
            }
        }
        
        public static string QuarterByQuarterScoringPlayerTotal {
            get {
                return ResourceManager.GetString("QuarterByQuarterScoringPlayerTotal", resourceCulture);
            }
        }
        
        public static string QuarterByQuarterScoringQuarters {
            get {
                return ResourceManager.GetString("QuarterByQuarterScoringQuarters", resourceCulture);
            }
        }
        
        public static string QuarterByQuarterScoringQuarterScores {
            get {
                return ResourceManager.GetString("QuarterByQuarterScoringQuarterScores", resourceCulture);
            }
        }
        
        public static string RegulaPeriodAbbreviation {
            get {
                return ResourceManager.GetString("RegulaPeriodAbbreviation", resourceCulture);
            }
        }
        
        public static string ReportHaederUmpire {
            get {
                return ResourceManager.GetString("ReportHaederUmpire", resourceCulture);
            }
        }
        
        public static string ReportHeadedAttendance {
            get {
                return ResourceManager.GetString("ReportHeadedAttendance", resourceCulture);
            }
        }
        
        public static string ReportHeadedGameDuration {
            get {
                return ResourceManager.GetString("ReportHeadedGameDuration", resourceCulture);
            }
        }
        
        public static string ReportHeadedReferee {
            get {
                return ResourceManager.GetString("ReportHeadedReferee", resourceCulture);
            }
        }
        
        public static string ReportHeadedReportGenerated {
            get {
                return ResourceManager.GetString("ReportHeadedReportGenerated", resourceCulture);
            }
        }
        
        public static string ReportHeaderCommisioner {
            get {
                return ResourceManager.GetString("ReportHeaderCommisioner", resourceCulture);
            }
        }
        
        public static string ReportHeaderGameId {
            get {
                return ResourceManager.GetString("ReportHeaderGameId", resourceCulture);
            }
        }
        
        public static string ReportHeaderGameNo {
            get {
                return ResourceManager.GetString("ReportHeaderGameNo", resourceCulture);
            }
        }
        
        public static string ReportHeaderReferees {
            get {
                return ResourceManager.GetString("ReportHeaderReferees", resourceCulture);
            }
        }
        
        public static string ReportHeaderScoreTableTitle {
            get {
                return ResourceManager.GetString("ReportHeaderScoreTableTitle", resourceCulture);
            }
        }
        
        public static string ReportHeaderScoringByInterval {
            get {
                return ResourceManager.GetString("ReportHeaderScoringByInterval", resourceCulture);
            }
        }
        
        public static string ReportHeaderStartTime {
            get {
                return ResourceManager.GetString("ReportHeaderStartTime", resourceCulture);
            }
        }
        
        public static string ReportHeaderStartTimeTitle {
            get {
                return ResourceManager.GetString("ReportHeaderStartTimeTitle", resourceCulture);
            }
        }
        
        public static string ReportHeaderTechnicalDelegate {
            get {
                return ResourceManager.GetString("ReportHeaderTechnicalDelegate", resourceCulture);
            }
        }
        
        public static string ReportTypeAdvancedBoxScore {
            get {
                return ResourceManager.GetString("ReportTypeAdvancedBoxScore", resourceCulture);
            }
        }
        
        public static string ReportTypeAdvancedSinglePageBoxScore {
            get {
                return ResourceManager.GetString("ReportTypeAdvancedSinglePageBoxScore", resourceCulture);
            }
        }
        
        public static string ReportTypeBoxScore {
            get {
                return ResourceManager.GetString("ReportTypeBoxScore", resourceCulture);
            }
        }
        
        public static string ReportTypeFibaBoxScore {
            get {
                return ResourceManager.GetString("ReportTypeFibaBoxScore", resourceCulture);
            }
        }
        
        public static string ReportTypeGameBook {
            get {
                return ResourceManager.GetString("ReportTypeGameBook", resourceCulture);
            }
        }
        
        public static string ReportTypeAltavanSimpleBoxScore {
            get {
                return ResourceManager.GetString("ReportTypeAltavanSimpleBoxScore", resourceCulture);
            }
        }
        
        public static string ReportTypePlayByPlay {
            get {
                return ResourceManager.GetString("ReportTypePlayByPlay", resourceCulture);
            }
        }
        
        public static string ReportTypePlayByPlayScoring {
            get {
                return ResourceManager.GetString("ReportTypePlayByPlayScoring", resourceCulture);
            }
        }
        
        public static string ReportTypePlayerEvaluation {
            get {
                return ResourceManager.GetString("ReportTypePlayerEvaluation", resourceCulture);
            }
        }
        
        public static string ReportTypePlayerPlusMinus {
            get {
                return ResourceManager.GetString("ReportTypePlayerPlusMinus", resourceCulture);
            }
        }
        
        public static string ReportTypeQuarterByQuarterScoring {
            get {
                return ResourceManager.GetString("ReportTypeQuarterByQuarterScoring", resourceCulture);
            }
        }
        
        public static string ReportTypeStartList {
            get {
                return ResourceManager.GetString("ReportTypeStartList", resourceCulture);
            }
        }
        
        public static string RotationsSummary {
            get {
                return ResourceManager.GetString("RotationsSummary", resourceCulture);
            }
        }
        
        public static string RotationsSummaryPeriodOff {
            get {
                return ResourceManager.GetString("RotationsSummaryPeriodOff", resourceCulture);
            }
        }
        
        public static string RotationsSummaryPeriodOn {
            get {
                return ResourceManager.GetString("RotationsSummaryPeriodOn", resourceCulture);
            }
        }
        
        public static string RotationsSummaryTimeOff {
            get {
                return ResourceManager.GetString("RotationsSummaryTimeOff", resourceCulture);
            }
        }
        
        public static string RotationsSummaryTimeOn {
            get {
                return ResourceManager.GetString("RotationsSummaryTimeOn", resourceCulture);
            }
        }
        
        public static string RotationsSummaryTimeOnCourt {
            get {
                return ResourceManager.GetString("RotationsSummaryTimeOnCourt", resourceCulture);
            }
        }
        
        public static string Scoresheet {
            get {
                return ResourceManager.GetString("Scoresheet", resourceCulture);
            }
        }
        
        public static string Scoresheet24SecondOperator {
            get {
                return ResourceManager.GetString("Scoresheet24SecondOperator", resourceCulture);
            }
        }
        
        public static string ScoresheetAssistantCoach {
            get {
                return ResourceManager.GetString("ScoresheetAssistantCoach", resourceCulture);
            }
        }
        
        public static string ScoresheetAssistantScorer {
            get {
                return ResourceManager.GetString("ScoresheetAssistantScorer", resourceCulture);
            }
        }
        
        public static string ScoresheetCaptain {
            get {
                return ResourceManager.GetString("ScoresheetCaptain", resourceCulture);
            }
        }
        
        public static string ScoresheetCaptainsProtest {
            get {
                return ResourceManager.GetString("ScoresheetCaptainsProtest", resourceCulture);
            }
        }
        
        public static string ScoresheetCoach {
            get {
                return ResourceManager.GetString("ScoresheetCoach", resourceCulture);
            }
        }
        
        public static string ScoresheetCompetition {
            get {
                return ResourceManager.GetString("ScoresheetCompetition", resourceCulture);
            }
        }
        
        public static string ScoresheetDate {
            get {
                return ResourceManager.GetString("ScoresheetDate", resourceCulture);
            }
        }
        
        public static string ScoresheetExtraPeriods {
            get {
                return ResourceManager.GetString("ScoresheetExtraPeriods", resourceCulture);
            }
        }
        
        public static string ScoresheetFibaHeadingLineOne {
            get {
                return ResourceManager.GetString("ScoresheetFibaHeadingLineOne", resourceCulture);
            }
        }
        
        public static string ScoresheetFibaHeadingLineTwo {
            get {
                return ResourceManager.GetString("ScoresheetFibaHeadingLineTwo", resourceCulture);
            }
        }
        
        public static string ScoresheetFinalScore {
            get {
                return ResourceManager.GetString("ScoresheetFinalScore", resourceCulture);
            }
        }
        
        public static string ScoresheetFouls {
            get {
                return ResourceManager.GetString("ScoresheetFouls", resourceCulture);
            }
        }
        
        public static string ScoresheetGameNo {
            get {
                return ResourceManager.GetString("ScoresheetGameNo", resourceCulture);
            }
        }
        
        public static string ScoresheetHeadCoachChallenges {
            get {
                return ResourceManager.GetString("ScoresheetHeadCoachChallenges", resourceCulture);
            }
        }
        
        public static string ScoresheetHeaderUnofficialResults {
            get {
                return ResourceManager.GetString("ScoresheetHeaderUnofficialResults", resourceCulture);
            }
        }
        
        public static string ScoresheetLicenseNo {
            get {
                return ResourceManager.GetString("ScoresheetLicenseNo", resourceCulture);
            }
        }
        
        public static string ScoresheetNameOfWinningTeam {
            get {
                return ResourceManager.GetString("ScoresheetNameOfWinningTeam", resourceCulture);
            }
        }
        
        public static string ScoresheetNo {
            get {
                return ResourceManager.GetString("ScoresheetNo", resourceCulture);
            }
        }
        
        public static string ScoresheetPeriod {
            get {
                return ResourceManager.GetString("ScoresheetPeriod", resourceCulture);
            }
        }
        
        public static string ScoresheetPlace {
            get {
                return ResourceManager.GetString("ScoresheetPlace", resourceCulture);
            }
        }
        
        public static string ScoresheetPlayerIn {
            get {
                return ResourceManager.GetString("ScoresheetPlayerIn", resourceCulture);
            }
        }
        
        public static string ScoresheetPlayers {
            get {
                return ResourceManager.GetString("ScoresheetPlayers", resourceCulture);
            }
        }
        
        public static string ScoresheetReferee {
            get {
                return ResourceManager.GetString("ScoresheetReferee", resourceCulture);
            }
        }
        
        public static string ScoresheetRunningScore {
            get {
                return ResourceManager.GetString("ScoresheetRunningScore", resourceCulture);
            }
        }
        
        public static string ScoresheetScorer {
            get {
                return ResourceManager.GetString("ScoresheetScorer", resourceCulture);
            }
        }
        
        public static string ScoresheetScores {
            get {
                return ResourceManager.GetString("ScoresheetScores", resourceCulture);
            }
        }
        
        public static string ScoresheetTeamA {
            get {
                return ResourceManager.GetString("ScoresheetTeamA", resourceCulture);
            }
        }
        
        public static string ScoresheetTeamB {
            get {
                return ResourceManager.GetString("ScoresheetTeamB", resourceCulture);
            }
        }
        
        public static string ScoresheetTeamFouls {
            get {
                return ResourceManager.GetString("ScoresheetTeamFouls", resourceCulture);
            }
        }
        
        public static string ScoresheetTime {
            get {
                return ResourceManager.GetString("ScoresheetTime", resourceCulture);
            }
        }
        
        public static string ScoresheetTimeouts {
            get {
                return ResourceManager.GetString("ScoresheetTimeouts", resourceCulture);
            }
        }
        
        public static string ScoresheetTimer {
            get {
                return ResourceManager.GetString("ScoresheetTimer", resourceCulture);
            }
        }
        
        public static string ScoresheetTitle {
            get {
                return ResourceManager.GetString("ScoresheetTitle", resourceCulture);
            }
        }
        
        public static string ScoresheetUmpire1 {
            get {
                return ResourceManager.GetString("ScoresheetUmpire1", resourceCulture);
            }
        }
        
        public static string ScoresheetUmpire2 {
            get {
                return ResourceManager.GetString("ScoresheetUmpire2", resourceCulture);
            }
        }
        
        public static string SecondHalfAbbreviation {
            get {
                return ResourceManager.GetString("SecondHalfAbbreviation", resourceCulture);
            }
        }
        
        public static string ShotAreas {
            get {
                return ResourceManager.GetString("ShotAreas", resourceCulture);
            }
        }
        
        public static string ShotChart {
            get {
                return ResourceManager.GetString("ShotChart", resourceCulture);
            }
        }
        
        public static string ShotChart2Pt {
            get {
                return ResourceManager.GetString("ShotChart2Pt", resourceCulture);
            }
        }
        
        public static string ShotChart3Pt {
            get {
                return ResourceManager.GetString("ShotChart3Pt", resourceCulture);
            }
        }
        
        public static string ShotChartAll {
            get {
                return ResourceManager.GetString("ShotChartAll", resourceCulture);
            }
        }
        
        public static string ShotChartAllFieldGoals {
            get {
                return ResourceManager.GetString("ShotChartAllFieldGoals", resourceCulture);
            }
        }
        
        public static string ShotChartEffectiveFGPrecentage {
            get {
                return ResourceManager.GetString("ShotChartEffectiveFGPrecentage", resourceCulture);
            }
        }
        
        public static string ShotChartFgTypes {
            get {
                return ResourceManager.GetString("ShotChartFgTypes", resourceCulture);
            }
        }
        
        public static string ShotChartMade {
            get {
                return ResourceManager.GetString("ShotChartMade", resourceCulture);
            }
        }
        
        public static string ShotChartMissed {
            get {
                return ResourceManager.GetString("ShotChartMissed", resourceCulture);
            }
        }
        
        public static string ShotChartPlayers {
            get {
                return ResourceManager.GetString("ShotChartPlayers", resourceCulture);
            }
        }
        
        public static string ShotChartResults {
            get {
                return ResourceManager.GetString("ShotChartResults", resourceCulture);
            }
        }
        
        public static string ShotChartTimeRange {
            get {
                return ResourceManager.GetString("ShotChartTimeRange", resourceCulture);
            }
        }
        
        public static string StartingListAge {
            get {
                return ResourceManager.GetString("StartingListAge", resourceCulture);
            }
        }
        
        public static string StartingListAssistsPerGameLong {
            get {
                return ResourceManager.GetString("StartingListAssistsPerGameLong", resourceCulture);
            }
        }
        
        public static string StartingListAssistsPerGameShort {
            get {
                return ResourceManager.GetString("StartingListAssistsPerGameShort", resourceCulture);
            }
        }
        
        public static string StartingListCompetitionAverages {
            get {
                return ResourceManager.GetString("StartingListCompetitionAverages", resourceCulture);
            }
        }
        
        public static string StartingListFieldGoalsLong {
            get {
                return ResourceManager.GetString("StartingListFieldGoalsLong", resourceCulture);
            }
        }
        
        public static string StartingListFieldGoalsShort {
            get {
                return ResourceManager.GetString("StartingListFieldGoalsShort", resourceCulture);
            }
        }
        
        public static string StartingListFreeThrowsLong {
            get {
                return ResourceManager.GetString("StartingListFreeThrowsLong", resourceCulture);
            }
        }
        
        public static string StartingListFreeThrowsShort {
            get {
                return ResourceManager.GetString("StartingListFreeThrowsShort", resourceCulture);
            }
        }
        
        public static string StartingListGamesPlayedLong {
            get {
                return ResourceManager.GetString("StartingListGamesPlayedLong", resourceCulture);
            }
        }
        
        public static string StartingListGamesPlayedShort {
            get {
                return ResourceManager.GetString("StartingListGamesPlayedShort", resourceCulture);
            }
        }
        
        public static string StartingListGameStatistics {
            get {
                return ResourceManager.GetString("StartingListGameStatistics", resourceCulture);
            }
        }
        
        public static string StartingListHeight {
            get {
                return ResourceManager.GetString("StartingListHeight", resourceCulture);
            }
        }
        
        public static string StartingListMinnutesPerGameLong {
            get {
                return ResourceManager.GetString("StartingListMinnutesPerGameLong", resourceCulture);
            }
        }
        
        public static string StartingListMinnutesPerGameShort {
            get {
                return ResourceManager.GetString("StartingListMinnutesPerGameShort", resourceCulture);
            }
        }
        
        public static string StartingListName {
            get {
                return ResourceManager.GetString("StartingListName", resourceCulture);
            }
        }
        
        public static string StartingListPlayingPosition {
            get {
                return ResourceManager.GetString("StartingListPlayingPosition", resourceCulture);
            }
        }
        
        public static string StartingListPlusMinusLong {
            get {
                return ResourceManager.GetString("StartingListPlusMinusLong", resourceCulture);
            }
        }
        
        public static string StartingListPlusMinusShort {
            get {
                return ResourceManager.GetString("StartingListPlusMinusShort", resourceCulture);
            }
        }
        
        public static string StartingListPointsPerGameLong {
            get {
                return ResourceManager.GetString("StartingListPointsPerGameLong", resourceCulture);
            }
        }
        
        public static string StartingListPointsPerGameShort {
            get {
                return ResourceManager.GetString("StartingListPointsPerGameShort", resourceCulture);
            }
        }
        
        public static string StartingListReboundsPerGameLong {
            get {
                return ResourceManager.GetString("StartingListReboundsPerGameLong", resourceCulture);
            }
        }
        
        public static string StartingListReboundsPerGameShort {
            get {
                return ResourceManager.GetString("StartingListReboundsPerGameShort", resourceCulture);
            }
        }
        
        public static string StartingListShirtNoLong {
            get {
                return ResourceManager.GetString("StartingListShirtNoLong", resourceCulture);
            }
        }
        
        public static string StartingListShirtNoShort {
            get {
                return ResourceManager.GetString("StartingListShirtNoShort", resourceCulture);
            }
        }
        
        public static string StartingListSportClass {
            get {
                return ResourceManager.GetString("StartingListSportClass", resourceCulture);
            }
        }
        
        public static string StartingListTeam {
            get {
                return ResourceManager.GetString("StartingListTeam", resourceCulture);
            }
        }
        
        public static string StartingListThreePointsLong {
            get {
                return ResourceManager.GetString("StartingListThreePointsLong", resourceCulture);
            }
        }
        
        public static string StartingListThreePointsShort {
            get {
                return ResourceManager.GetString("StartingListThreePointsShort", resourceCulture);
            }
        }
    }
}
