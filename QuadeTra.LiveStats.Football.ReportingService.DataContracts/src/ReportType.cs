using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// The football reports; stored by name in the quick print settings.
    /// </summary>
    [DataContract]
    public enum ReportType
    {
        [EnumMember] HalfTimeReport,
        [EnumMember] FullTimeReport,
        [EnumMember] PlayerTeamStatisticsReport,
        [EnumMember] TacticalLineUp,
        [EnumMember] SquadListReport,
        [EnumMember] BoxScoreReport,
        [EnumMember] PlayByPlayReport,
        [EnumMember] GameRosterReport,
        [EnumMember] ShotChart,
        [EnumMember] GameBook,
        [EnumMember] Referee
    }
}
