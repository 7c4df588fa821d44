// Stand-in for the Pulsar.Client package (not served by any registry): client, builders, producer
// and consumer with the members QuadeTra.LiveStats.DataPlatform calls. A broker is a server, so it is
// not rebuilt: the client keeps each topic's messages in memory (per service URL) and hands them to
// every consumer of the same topic, in order.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Pulsar.Client.Common;

namespace Pulsar.Client.Api
{
    public abstract class Authentication
    {
    }

    internal sealed class TokenAuthentication(string token) : Authentication
    {
        public string Token { get; } = token;
    }

    internal sealed class OAuth2Authentication(Uri issuerUrl, string audience, Uri privateKey) : Authentication
    {
        public Uri IssuerUrl { get; } = issuerUrl;
        public string Audience { get; } = audience;
        public Uri PrivateKey { get; } = privateKey;
    }

    public static class AuthenticationFactory
    {
        public static Authentication Token(string token) => new TokenAuthentication(token);
    }

    public static class AuthenticationFactoryOAuth2
    {
        public static Authentication ClientCredentials(Uri issuerUrl, string audience, Uri privateKey)
            => new OAuth2Authentication(issuerUrl, audience, privateKey);
    }

    public class AuthenticationException(string message) : Exception(message);

    public sealed class PulsarClientBuilder
    {
        private string _serviceUrl = "pulsar://localhost:6650";

        public PulsarClientBuilder ServiceUrl(string url)
        {
            _serviceUrl = url;
            return this;
        }

        /// <summary>
        /// Authentication and operation timeout are ignored here; no credentials are checked and
        /// BuildAsync never contacts a broker, so it cannot fail for a wrong URL or token.
        /// </summary>
        public PulsarClientBuilder Authentication(Authentication authentication) => this;

        public PulsarClientBuilder OperationTimeout(TimeSpan timeout) => this;

        public Task<PulsarClient> BuildAsync() => Task.FromResult(new PulsarClient(_serviceUrl));
    }

    public sealed class PulsarClient
    {
        /// <summary>
        /// Static, so every client in the process with the same service URL shares a topic, and
        /// messages stay for the life of the process; nothing expires or is removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, InMemoryTopic> Topics = new();
        private readonly string _serviceUrl;

        internal PulsarClient(string serviceUrl)
        {
            _serviceUrl = serviceUrl;
        }

        public static ILogger? Logger { get; set; }

        public ProducerBuilder<byte[]> NewProducer() => new(this);

        public ConsumerBuilder<byte[]> NewConsumer() => new(this);

        public Task CloseAsync() => Task.CompletedTask;

        internal InMemoryTopic GetTopic(string topic) => Topics.GetOrAdd(_serviceUrl + "|" + topic, _ => new InMemoryTopic());
    }

    /// <summary>The messages of one topic, in the order they were sent.</summary>
    internal sealed class InMemoryTopic
    {
        private readonly List<Message<byte[]>> _messages = new();
        private TaskCompletionSource _added = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public MessageId Add(MessageBuilder<byte[]> builder)
        {
            lock (_messages)
            {
                var messageId = new MessageId(0, _messages.Count);
                _messages.Add(new Message<byte[]>(messageId, builder.Value, builder.Key, builder.HasBase64EncodedKey,
                    builder.Properties, builder.EventTime ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
                _added.TrySetResult();
                _added = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                return messageId;
            }
        }

        public int Count
        {
            get { lock (_messages) return _messages.Count; }
        }

        /// <summary>The message at the index, or a task that completes when one more message arrives.</summary>
        public (Message<byte[]>? Message, Task Added) TryGet(int index)
        {
            lock (_messages)
            {
                return index < _messages.Count ? (_messages[index], Task.CompletedTask) : (null, _added.Task);
            }
        }

        public int IndexOfTimestamp(long timestamp)
        {
            lock (_messages)
            {
                var index = _messages.FindIndex(m => m.EventTime >= timestamp);
                return index < 0 ? _messages.Count : index;
            }
        }
    }

    public sealed class MessageBuilder<T>
    {
        internal MessageBuilder(T value, string? key, bool hasBase64EncodedKey, IReadOnlyDictionary<string, string> properties, long? eventTime)
        {
            Value = value;
            Key = key;
            HasBase64EncodedKey = hasBase64EncodedKey;
            Properties = properties;
            EventTime = eventTime;
        }

        public T Value { get; }
        public string? Key { get; }
        public bool HasBase64EncodedKey { get; }
        public IReadOnlyDictionary<string, string> Properties { get; }
        public long? EventTime { get; }
    }

    public sealed class ProducerBuilder<T>
    {
        private readonly PulsarClient _client;
        private string? _topic;

        internal ProducerBuilder(PulsarClient client)
        {
            _client = client;
        }

        public ProducerBuilder<T> ProducerName(string name) => this;
        public ProducerBuilder<T> Topic(string topic)
        {
            _topic = topic;
            return this;
        }
        public ProducerBuilder<T> AutoUpdatePartitions(bool enabled) => this;
        public ProducerBuilder<T> AutoUpdateInterval(TimeSpan interval) => this;
        public ProducerBuilder<T> EnableBatching(bool enabled) => this;
        public ProducerBuilder<T> BatchingMaxMessages(int maxMessages) => this;
        public ProducerBuilder<T> BatchingMaxBytes(int maxBytes) => this;
        public ProducerBuilder<T> BatchingMaxPublishDelay(TimeSpan delay) => this;
        public ProducerBuilder<T> SendTimeout(TimeSpan timeout) => this;

        public Task<IProducer<T>> CreateAsync()
        {
            if (typeof(T) != typeof(byte[])) throw new NotSupportedException("Only byte[] producers are kept in memory.");
            var topic = _client.GetTopic(_topic ?? throw new ArgumentException("Topic is not set."));
            return Task.FromResult((IProducer<T>)(object)new InMemoryProducer(topic));
        }
    }

    public interface IProducer<T> : IAsyncDisposable
    {
        MessageBuilder<T> NewMessage(T value, string? key = null, IReadOnlyDictionary<string, string>? properties = null,
            long? deliverAt = null, long? sequenceId = null, byte[]? keyBytes = null, byte[]? orderingKey = null, long? eventTime = null);

        Task<MessageId> SendAsync(MessageBuilder<T> message);

        Task<bool> IsConnected();
    }

    internal sealed class InMemoryProducer(InMemoryTopic topic) : IProducer<byte[]>
    {
        private bool _closed;

        /// <summary>
        /// deliverAt, sequenceId and orderingKey are ignored, so a delayed message is readable at
        /// once.
        /// </summary>
        public MessageBuilder<byte[]> NewMessage(byte[] value, string? key = null, IReadOnlyDictionary<string, string>? properties = null,
            long? deliverAt = null, long? sequenceId = null, byte[]? keyBytes = null, byte[]? orderingKey = null, long? eventTime = null)
            => keyBytes is null
                ? new(value, key, false, properties ?? new Dictionary<string, string>(), eventTime)
                : new(value, Convert.ToBase64String(keyBytes), true, properties ?? new Dictionary<string, string>(), eventTime);

        public Task<MessageId> SendAsync(MessageBuilder<byte[]> message)
        {
            if (_closed) throw new InvalidOperationException("Producer is closed.");
            return Task.FromResult(topic.Add(message));
        }

        public Task<bool> IsConnected() => Task.FromResult(!_closed);

        public ValueTask DisposeAsync()
        {
            _closed = true;
            return ValueTask.CompletedTask;
        }
    }

    public sealed class ConsumerBuilder<T>
    {
        private readonly PulsarClient _client;
        private string? _topic;
        private SubscriptionInitialPosition _initialPosition;

        internal ConsumerBuilder(PulsarClient client)
        {
            _client = client;
        }

        public ConsumerBuilder<T> ConsumerName(string name) => this;
        /// <summary>
        /// Subscription name and type are ignored: each consumer reads every message on its own,
        /// with no sharing between consumers of one subscription and no position kept across
        /// subscribes.
        /// </summary>
        public ConsumerBuilder<T> SubscriptionName(string name) => this;
        public ConsumerBuilder<T> SubscriptionType(SubscriptionType type) => this;
        public ConsumerBuilder<T> SubscriptionMode(SubscriptionMode mode) => this;
        public ConsumerBuilder<T> SubscriptionInitialPosition(SubscriptionInitialPosition position)
        {
            _initialPosition = position;
            return this;
        }
        public ConsumerBuilder<T> Topic(string topic)
        {
            _topic = topic;
            return this;
        }
        public ConsumerBuilder<T> AutoUpdatePartitions(bool enabled) => this;
        public ConsumerBuilder<T> AutoUpdateInterval(TimeSpan interval) => this;
        public ConsumerBuilder<T> EnableRetry(bool enabled) => this;
        public ConsumerBuilder<T> KeySharedPolicy(KeySharedPolicy policy) => this;

        public Task<IConsumer<T>> SubscribeAsync()
        {
            if (typeof(T) != typeof(byte[])) throw new NotSupportedException("Only byte[] consumers are kept in memory.");
            var topic = _client.GetTopic(_topic ?? throw new ArgumentException("Topic is not set."));
            // Any position other than Earliest starts after the messages already sent.
            var start = _initialPosition == Common.SubscriptionInitialPosition.Earliest ? 0 : topic.Count;
            return Task.FromResult((IConsumer<T>)(object)new InMemoryConsumer(topic, start));
        }
    }

    public interface IConsumer<T> : IAsyncDisposable
    {
        Task<Message<T>> ReceiveAsync(CancellationToken cancellationToken = default);

        Task AcknowledgeAsync(MessageId messageId);

        Task SeekAsync(Func<string, SeekType> resolver);

        Task<bool> IsConnected();
    }

    internal sealed class InMemoryConsumer(InMemoryTopic topic, int position) : IConsumer<byte[]>
    {
        private int _position = position;
        private bool _closed;

        public async Task<Message<byte[]>> ReceiveAsync(CancellationToken cancellationToken = default)
        {
            while (true)
            {
                if (_closed) throw new InvalidOperationException("Consumer is closed.");
                var (message, added) = topic.TryGet(_position);
                if (message is not null)
                {
                    _position++;
                    return message;
                }
                await added.WaitAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Acknowledging does nothing, so a message is never redelivered.
        /// </summary>
        public Task AcknowledgeAsync(MessageId messageId) => Task.CompletedTask;

        /// <summary>A message id seeks past that message; a timestamp to the first message sent at or after it.</summary>
        public Task SeekAsync(Func<string, SeekType> resolver)
        {
            // The resolver gets an empty string where Pulsar.Client passes the topic name.
            var seek = resolver(string.Empty);
            // Pulsar seeks a timestamp by publish time; here it compares EventTime, which holds
            // the send time in milliseconds when none was given. For EventTimes 100, 200 and 300,
            // timestamp 150 sets position 1.
            _position = seek.MessageId is { } messageId ? (int)messageId.EntryId + 1 : topic.IndexOfTimestamp(seek.Timestamp ?? 0);
            return Task.CompletedTask;
        }

        public Task<bool> IsConnected() => Task.FromResult(!_closed);

        public ValueTask DisposeAsync()
        {
            _closed = true;
            return ValueTask.CompletedTask;
        }
    }
}
