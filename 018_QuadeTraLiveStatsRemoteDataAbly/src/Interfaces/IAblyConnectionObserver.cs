/*
 * Tracks the Ably connection state and lets callers register async callbacks for changes. It also
 * hands out the channel writer that publishers report state changes into.
 */
using System;
using System.Threading.Channels;
using System.Threading.Tasks;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface IAblyConnectionObserver
{
    ConnectionState CurrentState { get; }

    void Subscribe(Func<ConnectionStateInfo, Task> action);

    bool TryUnsubscribe(Func<ConnectionStateInfo, Task> action);

    ChannelWriter<ConnectionStateChangedInfo> GetChannelWriter();
}
