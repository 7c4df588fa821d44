// Stand-in for the Pulsar.Client package (not served by any registry): the message, message id,
// subscription and seek types that QuadeTra.LiveStats.DataPlatform uses. No broker is contacted.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;

namespace Pulsar.Client.Common
{
    public enum SubscriptionType { Exclusive, Shared, Failover, KeyShared }

    public enum SubscriptionMode { Durable, NonDurable }

    public enum SubscriptionInitialPosition { Latest, Earliest }

    /// <summary>Key-shared subscription policy; the in-memory broker has one consumer per subscription.</summary>
    public class KeySharedPolicy
    {
    }

    /// <summary>Position of a message in a topic: ledger and entry.</summary>
    public sealed record MessageId(long LedgerId, long EntryId)
    {
        public byte[] ToByteArray()
        {
            var bytes = new byte[16];
            BinaryPrimitives.WriteInt64BigEndian(bytes, LedgerId);
            BinaryPrimitives.WriteInt64BigEndian(bytes.AsSpan(8), EntryId);
            return bytes;
        }

        public static MessageId FromByteArray(byte[] bytes)
            => new(BinaryPrimitives.ReadInt64BigEndian(bytes), BinaryPrimitives.ReadInt64BigEndian(bytes.AsSpan(8)));

        public override string ToString() => $"{LedgerId}:{EntryId}";
    }

    public sealed class Message<T>
    {
        internal Message(MessageId messageId, T data, string? key, bool hasBase64EncodedKey, IReadOnlyDictionary<string, string> properties, long eventTime)
        {
            MessageId = messageId;
            Data = data;
            Key = key;
            HasBase64EncodedKey = hasBase64EncodedKey;
            Properties = properties;
            EventTime = eventTime;
        }

        public MessageId MessageId { get; }
        public T Data { get; }
        public string? Key { get; }
        public bool HasBase64EncodedKey { get; }
        public IReadOnlyDictionary<string, string> Properties { get; }
        public long EventTime { get; }
    }

    /// <summary>Where a consumer seeks to: after a message id, or to the first message at or after a time.</summary>
    public sealed class SeekType
    {
        private SeekType(MessageId? messageId, long? timestamp)
        {
            MessageId = messageId;
            Timestamp = timestamp;
        }

        internal MessageId? MessageId { get; }
        internal long? Timestamp { get; }

        public static SeekType NewMessageId(MessageId messageId) => new(messageId, null);

        public static SeekType NewTimestamp(long timestamp) => new(null, timestamp);
    }
}
