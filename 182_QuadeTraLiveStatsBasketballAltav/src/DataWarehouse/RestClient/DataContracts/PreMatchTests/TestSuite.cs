using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class TestSuite
    {
        /// <summary>
        ///The ID of the competition
        /// </summary>
        [DataMember(Name = "leagueId")]
        public int LeagueId { get; set; }

        /// <summary>
        /// Match id
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        /// <summary>
        /// Production, staging or development
        /// </summary>
        [DataMember(Name = "environment")]
        public EnvironmentType Environment { get; set; }

        /// <summary>
        /// Application name ("Glive" in our case)
        /// </summary>
        [DataMember(Name = "applicationName")]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Application version
        /// </summary>
        [DataMember(Name = "applicationVersion")]
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Statisticians, executed tests and device details sent with the pre-match report.
        /// </summary>
        [DataMember(Name = "statisticians")]
        public Statistician[] Statisticians { get; set; }

        [DataMember(Name = "tests")]
        public Test[] Tests { get; set; }

        [DataMember(Name = "deviceInformation")]
        public DeviceInfo[] DeviceInformation { get; set; }
    }
}
