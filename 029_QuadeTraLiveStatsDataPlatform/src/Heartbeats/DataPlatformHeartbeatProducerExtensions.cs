/*
 * Sends one heartbeat message through a Pulsar byte producer. It builds a Heartbeat stamped with
 * the given time and an expiry, then serializes it and the zone key with the heartbeat JSON
 * serializer. The message goes out with that time as its event time in Unix milliseconds. A failed
 * send is logged and returns null rather than throwing, so a caller that loops over pulses keeps
 * going.
 */
using QuadeTra.LiveStats.DataPlatform.Contracts;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Serializers;

using Microsoft.Extensions.Logging;

using Pulsar.Client.Api;
using Pulsar.Client.Common;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public static class DataPlatformHeartbeatProducerExtensions
{
    public static async Task<MessageId?> SendHeartbeatPulseAsync(
        this IProducer<byte[]> producer,
        ZoneKey heartbeatKey,
        HeartbeatContext context,
        DateTimeOffset actualTimeUtc,
        ILogger logger,
        CancellationToken cancellationToken = default
    )
    {
        var fixtureId = context.FixtureId;

        // ExpiresAt is the pulse time plus Expiration: a pulse at 10:00:00 UTC with a 30-second
        // Expiration expires at 10:00:30.
        var value = HeartbeatJsonSerializer.SerializeToBytes(
            new Heartbeat {
                FixtureId = fixtureId,
                Timestamp = actualTimeUtc.UtcDateTime,
                ExpiresAt = actualTimeUtc.UtcDateTime + context.Expiration
            }
        );

        var key = HeartbeatJsonSerializer.Serialize(heartbeatKey);

        // This check sits outside the try, so cancellation reaches the caller as
        // OperationCanceledException instead of being logged and returned as null.
        cancellationToken.ThrowIfCancellationRequested();

        try
        {
            var messageBuilder = producer.NewMessage(
                value,
                key: key,
                eventTime: actualTimeUtc.ToUnixTimeMilliseconds()
            );

            return await producer.SendAsync(messageBuilder);
        }
        catch (Exception e)
        {
            logger.LogError(
                e,
                "[{fixtureId}] Error while sending pulsar heartbeat.",
                fixtureId
            );

            return null;
        }
    }
}
