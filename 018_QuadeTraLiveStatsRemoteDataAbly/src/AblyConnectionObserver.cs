/*
 * Collects Ably connection state changes from any number of writers and fans them out to
 * subscribers. Producers get the writer from GetChannelWriter. A background loop started in the
 * constructor reads each change, translates both states, stores the current one in CurrentState,
 * logs it and starts every registered callback. A lock guards the callback list so registration
 * can happen while notifications are dispatched.
 */
using System.Threading.Channels;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteData.Ably;

public class AblyConnectionObserver : IAblyConnectionObserver
{
    private readonly ILogger<AblyConnectionObserver> _logger;
    private readonly Channel<ConnectionStateChangedInfo> _channel;
    private readonly List<Func<ConnectionStateInfo, Task>> _subscribers = new();
    private readonly Task _reader;

    public AblyConnectionObserver(ILogger<AblyConnectionObserver> logger)
    {
        _logger = logger;
        // With capacity 2 and DropOldest, writers never wait: if the reader falls behind, older
        // pending changes are discarded and only the two newest remain.
        _channel = Channel.CreateBounded<ConnectionStateChangedInfo>(new BoundedChannelOptions(2)
        {
            FullMode = BoundedChannelFullMode.DropOldest,
            SingleReader = true,
            SingleWriter = false,
        });
        _reader = Task.Run(ReadChanges);
    }
    
    public ConnectionState CurrentState
    {
        get; 
        private set;
    }
    
    private async Task ReadChanges()
    {
        while (await _channel.Reader.WaitToReadAsync())
        {
            while (_channel.Reader.TryRead(out var stateInfo))
            {
                var modelStateInfo = new ConnectionStateInfo(
                    stateInfo.ChannelName,
                    ConnectionStateTranslator.Translate(stateInfo.State.Current),
                    ConnectionStateTranslator.Translate(stateInfo.State.Previous),
                    stateInfo.State.HasError);

                CurrentState = modelStateInfo.Current;
                
                _logger.LogDebug(
                    "Ably connection state changed. Channel: {channelName}, Current: {currentState}, Previous: {previousState}, HasError: {hasError}",
                    modelStateInfo.ChannelName,
                    modelStateInfo.Current,
                    modelStateInfo.Previous,
                    modelStateInfo.HasErrors);
                
                Func<ConnectionStateInfo, Task>[] subscribers;
                lock (_subscribers)
                {
                    // Copying under the lock lets callbacks run without holding it, so a callback
                    // may subscribe or unsubscribe without changing the list being iterated.
                    subscribers = _subscribers.ToArray();
                }

                foreach (var subscriber in subscribers)
                {
                    var capturedStateInfo = modelStateInfo;
                    // Callbacks are not awaited, so a slow one does not delay later changes, and
                    // one subscriber may see two notifications in either order.
                    _ = Task.Run(() => subscriber.Invoke(capturedStateInfo));
                }
            }
        }
    }

    public void Subscribe(Func<ConnectionStateInfo, Task> action)
    {
        lock (_subscribers)
        {
            _subscribers.Add(action);
        }
    }

    /// <summary>
    /// Matching uses delegate equality, so the same delegate given to Subscribe must be passed
    /// here. Each call removes one occurrence.
    /// </summary>
    public bool TryUnsubscribe(Func<ConnectionStateInfo, Task> action)
    {
        lock (_subscribers)
        {
            if (_subscribers.Contains(action))
            {
                _subscribers.Remove(action);
                return true;
            }
        }
        
        return false;
    }

    public ChannelWriter<ConnectionStateChangedInfo> GetChannelWriter()
    {
        return _channel.Writer;
    }
}
