/*
 * Builds publisher defaults, deriving the source from the environment and fixing sport id 4, API
 * version v1, the events feed type and player data not skipped.
 */
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class PublisherConfigurations
{
    private const string TestSourcePostfix = "Test";

    public static Dictionary<string, object> Values(
        EnvironmentType environmentType,
        string applicationSource,
        bool publishingEnabled)
    {
        // Production keeps the source as given; every other environment appends Test, so Src
        // becomes SrcTest in Uat or Test.
        var source = environmentType == EnvironmentType.Production ?
            applicationSource :
            applicationSource + TestSourcePostfix;

        return new Dictionary<string, object>()
        {
            { "IsPublisherEnabled", publishingEnabled },
            { "Source", source},
            { "SportId", 4 },
            { "SportApiVersion", "v1" },
            { "EventsFeedType", "events" },
            { "SkipPlayerDataForPublisher", false},
        };
    }
}
