/*
 * Sends one StandardizedMessage through a byte-array Pulsar producer. It runs the message's own
 * key and data serializers, builds a Pulsar message with the message properties, the key bytes and
 * an event time in Unix milliseconds, then awaits the send and returns the MessageId.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataPlatform.Models;
using Microsoft.Extensions.Logging;
using Pulsar.Client.Api;
using Pulsar.Client.Common;

namespace QuadeTra.LiveStats.DataPlatform.Publishers
{
    public static class DataPlatformProducerExtensions
    {
        public static async Task<MessageId> SendMessageAsync(
            this IProducer<byte[]> producer,
            StandardizedMessage message,
            DateTimeOffset actualTimeUtc,
            ILogger logger,
            CancellationToken cancellationToken = default)
        {
            if (message.SerializeKey is null)
            {
                throw new ArgumentException("Serialization key function is not provided.");
            }

            // The key is serialized and the send logged before SerializeData is checked, so a
            // message lacking only a data serializer still runs its key serializer before
            // throwing.
            var key = await message.SerializeKey();
            logger.LogInformation("[{fixtureId}] Sending pulsar {sequenceNo} message.", message.FixtureId, message.SequenceNo);
            if (message.SerializeData is null)
            {
                throw new ArgumentException("Serialization data function is not provided.");
            }

            var data = await message.SerializeData();
            var pulsarMessage = producer
                .NewMessage(data, properties: message.Properties, keyBytes: key, eventTime: actualTimeUtc.ToUnixTimeMilliseconds());
            // Cancellation is checked once here, after serialization; SendAsync gets no token, so
            // a send already started is not cancelled.
            cancellationToken.ThrowIfCancellationRequested();

            var messageId = await producer.SendAsync(pulsarMessage);
            logger.LogInformation("[{fixtureId}] Pulsar message sent: {messageId}.", message.FixtureId, messageId);
            return messageId;
        }
    }
}
