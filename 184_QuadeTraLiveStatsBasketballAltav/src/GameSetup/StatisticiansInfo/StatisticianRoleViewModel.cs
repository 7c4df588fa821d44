using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo
{
    /// <summary>
    /// Defines the roles applicable to statisticians
    /// </summary>
    [DataContract]
    public enum StatisticianRoleViewModel
    {
        /// <summary>
        /// The statistician is for the home team
        /// </summary>
        [EnumMember(Value = "home")]
        HomeTeamStatistician,

        /// <summary>
        /// The statistician is for the away team
        /// </summary>
        [EnumMember(Value = "away")]
        AwayTeamStatistician
    }
}
