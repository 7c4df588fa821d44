/*
 * Extends the shared application information contract with basketball data: the global rules built
 * from the default ruleset, the application type taken from the league, and the feature
 * configuration. All three are required when the object is built and marked IsRequired for
 * serialization.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

[DataContract]
public class ApplicationInfoModel : ApplicationInformation
{
    [DataMember(IsRequired = true, Name = "globalRules")]
    public required FixtureConfiguration GlobalRules { get; set; }

    [DataMember(IsRequired = true, Name = "applicationType")]
    public required ApplicationType ApplicationType { get; set; }

    [DataMember(IsRequired = true, Name = "configuration")]
    public required ApplicationConfiguration Configuration { get; set; }
}
