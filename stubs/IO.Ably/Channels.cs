// Plain stand-in of the ably.io package (IO.Ably.Realtime): realtime channels. Publishing hands the
// message to the client, which sends it over its in-memory connection.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace IO.Ably.Realtime
{
    public enum ChannelState
    {
        Initialized,
        Attached,
        Detached
    }

    public interface IRealtimeChannel
    {
        string Name { get; }

        ChannelState State { get; }

        /// <summary>Completes when the service acknowledges the message or refuses it.</summary>
        Task<Result> PublishAsync(Message message);

        void Publish(Message message, Action<bool, ErrorInfo> callback = null);

        void Detach();
    }

    public interface IRealtimeChannels
    {
        IRealtimeChannel Get(string name);
    }

    internal class RealtimeChannels : IRealtimeChannels
    {
        private readonly ConcurrentDictionary<string, RealtimeChannel> _channels = new();
        private readonly AblyRealtime _client;

        public RealtimeChannels(AblyRealtime client)
        {
            _client = client;
        }

        public IRealtimeChannel Get(string name) => _channels.GetOrAdd(name, n => new RealtimeChannel(n, _client));
    }

    internal class RealtimeChannel : IRealtimeChannel
    {
        private readonly AblyRealtime _client;

        public RealtimeChannel(string name, AblyRealtime client)
        {
            Name = name;
            _client = client;
        }

        public string Name { get; }

        public ChannelState State { get; private set; } = ChannelState.Initialized;

        public Task<Result> PublishAsync(Message message)
        {
            var completion = new TaskCompletionSource<Result>(TaskCreationOptions.RunContinuationsAsynchronously);
            Publish(message, (success, error) => completion.TrySetResult(success ? Result.Ok() : Result.Fail(error)));
            return completion.Task;
        }

        public void Publish(Message message, Action<bool, ErrorInfo> callback = null)
        {
            // Publishing attaches the channel implicitly, as it does after a detach.
            State = ChannelState.Attached;
            _client.Send(Name, message, callback ?? ((_, _) => { }));
        }

        public void Detach()
        {
            // The stand-in has no subscriptions to drop, so detaching only changes the state.
            State = ChannelState.Detached;
        }
    }
}

namespace IO.Ably.Rest
{
    /// <summary>
    /// The messages the in-memory service has accepted, per channel name, in the order they were
    /// acknowledged: what a history request to the service would return.
    /// </summary>
    public static class ChannelHistory
    {
        private static readonly ConcurrentDictionary<string, ConcurrentQueue<Message>> Channels = new();

        public static Message[] Of(string channelName) =>
            Channels.TryGetValue(channelName, out var messages) ? messages.ToArray() : Array.Empty<Message>();

        internal static void Add(string channelName, Message message) =>
            Channels.GetOrAdd(channelName, _ => new ConcurrentQueue<Message>()).Enqueue(message);
    }
}
