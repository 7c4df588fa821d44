/*
 * Data contract for the football hub's application information. It adds the statistician-network
 * flag, the fixture configuration and the default for post-game edits to the shared hub contract,
 * serialized under the camel-case names given.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    [DataContract]
    public sealed class ApplicationInformation : QuadeTra.LiveStats.Hubs.ApplicationSupport.ApplicationInformation
    {
        [DataMember(Name = "isStatisticianNetworkEnabled")]
        public bool IsStatisticianNetworkEnabled { get; set; }

        [DataMember(IsRequired = true, Name = "fixtureConfiguration")]
        public FixtureConfiguration FixtureConfiguration { get; set; }

        [DataMember(IsRequired = true, Name = "isPostGameEditEnabledByDefault")]
        public bool IsPostGameEditEnabledByDefault { get; set; }
    }
}
