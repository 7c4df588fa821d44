namespace QuadeTra.LiveStats.RemoteData.Kafka.Helpers;

public static class TopicHelper
{
    /// <summary>
    /// Example: ".live." and "123." give "live.123". Neither argument may be null.
    /// </summary>
    public static string BuildTopic(string topicPrefix, string fixtureId)
    {
        // Remove leading/trailing periods from the provided strings
        topicPrefix = topicPrefix.Trim('.');
        fixtureId = fixtureId.Trim('.');

        // Concatenate the parts with a dot in between
        return string.Join(".", topicPrefix, fixtureId);
    }
}
