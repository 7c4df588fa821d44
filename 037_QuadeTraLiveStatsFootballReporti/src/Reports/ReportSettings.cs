/*
 * Holds the settings that describe one report to generate: its report type, name, header template
 * key, and optional display time, game clock and phase. The constructors are all private, so
 * instances come only from the public static factories. Each factory fixes the report type and
 * picks a constructor, and the constructor chain fills whatever that factory doesn't receive with
 * null. Which optional properties end up set depends on the factory overload chosen, and nothing
 * changes after construction because every property is get-only.
 */
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    /// <summary>
    /// Every property is read-only and set once in the full constructor, so one instance can be
    /// shared between report steps without being copied.
    /// </summary>
    public sealed class ReportSettings
    {
        public ReportType Type { get; }
        public string HeaderTemplateKey { get; }
        public string Name { get; }
        /// <summary>
        /// Time text already formatted by the caller; it stays null for factories that take no time
        /// string, such as GameRoster, GameBook, TacticalLineUp and the two-argument PlayByPlay.
        /// </summary>
        public string FormattedGameTime { get; }

        /// <summary>
        /// Only the BoxScore overloads that take a TimeSpan set this; every other factory leaves it
        /// null, so readers must handle a missing value.
        /// </summary>
        public TimeSpan? CurrentGameTime { get; }

        /// <summary>
        /// Only PlayByPlay(name, header, phase) and the five-argument BoxScore set a phase; it is
        /// null in all other cases.
        /// </summary>
        public Phase Phase { get; }
        
        /// <summary>
        /// Each shorter constructor passes null for the values it does not take and chains to the
        /// six-argument constructor, which keeps all assignment in one place.
        /// </summary>
        private ReportSettings(ReportType reportType, string name, string header, string time) :
            this(reportType, name, header, time, null, null)
        {
            
        }

        private ReportSettings(ReportType reportType, string name, string header, Phase phase) :
            this(reportType, name, header, null, null, phase)
        {
            
        }

        private ReportSettings(ReportType reportType, string name, string header, TimeSpan currentGameTime) :
            this(reportType, name, header, null, currentGameTime, null)
        {
            
        }

        private ReportSettings(ReportType reportType, string name, string header) :
            this(reportType, name, header, null, null, null)
        {
            
        }

        /// <summary>
        /// The non-nullable TimeSpan is widened to TimeSpan? when it is passed on, so
        /// FormattedGameTime and CurrentGameTime are both set and Phase stays null.
        /// </summary>
        private ReportSettings(ReportType reportType, string name, string header, string time, TimeSpan currentGameTime) :
            this(reportType, name, header, time, currentGameTime, null)
        {
            
        }

        /// <summary>
        /// The parameter order (type, name, header, time, clock, phase) differs from the property
        /// names: header becomes HeaderTemplateKey and time becomes FormattedGameTime.
        /// </summary>
        private ReportSettings(ReportType reportType, string name, string header, string time, TimeSpan? currentGameTime, Phase phase)
        {
            this.Type = reportType;
            this.Name = name;
            this.HeaderTemplateKey = header;
            this.CurrentGameTime = currentGameTime;
            this.FormattedGameTime = time;
            this.Phase = phase;
        }

        public static ReportSettings FullTime(string name, string header, string time)
        {
            return new ReportSettings(ReportType.FullTimeReport, name, header, time);
        }

        public static ReportSettings HalfTime(string name, string header, string time)
        {
            return new ReportSettings(ReportType.HalfTimeReport, name, header, time);
        }
  
        public static ReportSettings PlayerTeamStatistics(string name,  string header, string time)
        {
            return new ReportSettings(ReportType.PlayerTeamStatisticsReport, name, header, time);
        }

        /// <summary>
        /// Without a time argument, FormattedGameTime is null, unlike the three-argument overload
        /// above.
        /// </summary>
        public static ReportSettings PlayerTeamStatistics(string name,  string header)
        {
            return new ReportSettings(ReportType.PlayerTeamStatisticsReport, name, header);
        }

        public static ReportSettings GameRoster(string name, string header)
        {
            return new ReportSettings(ReportType.GameRosterReport, name, header);
        }

        public static ReportSettings BoxScore(string name, string header)
        {
            return new ReportSettings(ReportType.BoxScoreReport, name, header);
        }

        public static ReportSettings BoxScore(string name, string header, TimeSpan currentGameTime)
        {
            return new ReportSettings(ReportType.BoxScoreReport, name, header, currentGameTime);
        }

        public static ReportSettings BoxScore(string name, string header, string time, TimeSpan currentGameTime)
        {
            return new ReportSettings(ReportType.BoxScoreReport, name, header, time, currentGameTime);
        }
        
        /// <summary>
        /// No shorter constructor takes a time together with a phase, so this overload calls the
        /// full constructor directly.
        /// </summary>
        public static ReportSettings BoxScore(string name, string header, string time, TimeSpan currentGameTime, Phase phase)
        {
            return new ReportSettings(ReportType.BoxScoreReport, name, header, time, currentGameTime, phase);
        }

        public static ReportSettings GameBook(string name, string header)
        {
            return new ReportSettings(ReportType.GameBook, name, header);
        }

        public static ReportSettings ShotChart(string name, string header, string time)
        {
            return new ReportSettings(ReportType.ShotChart, name, header, time);
        }

        /// <summary>
        /// Same report type as the overload above, but it leaves FormattedGameTime null.
        /// </summary>
        public static ReportSettings ShotChart(string name, string header)
        {
            return new ReportSettings(ReportType.ShotChart, name, header);
        }

        public static ReportSettings TacticalLineUp(string name, string header)
        {
            return new ReportSettings(ReportType.TacticalLineUp, name, header);
        }

        public static ReportSettings PlayByPlay(string name, string header)
        {
            return new ReportSettings(ReportType.PlayByPlayReport, name, header);
        }

        /// <summary>
        /// The only factory that pairs a phase with a play-by-play report; the time values stay
        /// null.
        /// </summary>
        public static ReportSettings PlayByPlay(string name, string header, Phase phase)
        {
            return new ReportSettings(ReportType.PlayByPlayReport, name, header, phase);
        }
    }
}
