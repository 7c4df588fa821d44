/*
 * Provides data-platform defaults with every flag off, every Pulsar topic and URL empty, an empty
 * consumer source array and a zero-minute subscription reset offset.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class DataPlatformConfiguration
{
    /// <summary>
    /// The three timeout entries hold null instead of a TimeSpan, so any code reading these keys
    /// has to cope with a null value.
    /// </summary>
    public static Dictionary<string, object> Values()
        => new()
        {
            { "IsDataPlatformSubscriberEnabled", false },
            { "IsDataPlatformPublisherEnabled", false },
            { "IsDataPlatformHeartbeatEnabled", false},
            { "IsPulsarSubscriptionResetEnabled", false },
            { "PulsarSubscriptionResetTimeOffset", TimeSpan.FromMinutes(0) },
            { "PulsarProducerTopic", string.Empty},
            { "PulsarConsumerTopic", string.Empty},
            { "PulsarHeartbeatTopic", string.Empty},
            { "PulsarServiceUrl", string.Empty},
            { "PulsarSchemaRegistryUrl", string.Empty},
            { "PulsarConsumerSources", Array.Empty<string>()},
            { "IsPulsarClientLoggingEnabled", false },
            { "PulsarOperationTimeout", null},
            { "PulsarMessageSendTimeout", null},
            { "PulsarHeartbeatSendTimeout", null}
        };
}
