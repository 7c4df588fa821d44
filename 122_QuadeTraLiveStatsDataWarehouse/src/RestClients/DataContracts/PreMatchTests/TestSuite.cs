/*
 * Root body posted with pre-match test results: the match and league ids, the environment, the
 * application name and version, and arrays of statisticians, tests and device details. Only
 * properties marked DataMember are written, under the camel-case names given.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class TestSuite
    {
        [DataMember(Name = "leagueId")]
        public int LeagueId { get; set; }

        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "environment")]
        public EnvironmentType Environment { get; set; }

        [DataMember(Name = "applicationName")]
        public string ApplicationName { get; set; }

        [DataMember(Name = "applicationVersion")]
        public string ApplicationVersion { get; set; }

        [DataMember(Name = "statisticians")]
        public Statistician[] Statisticians { get; set; }

        [DataMember(Name = "tests")]
        public Test[] Tests { get; set; }

        [DataMember(Name = "deviceInformation")]
        public DeviceInfo[] DeviceInformation { get; set; }
    }
}
