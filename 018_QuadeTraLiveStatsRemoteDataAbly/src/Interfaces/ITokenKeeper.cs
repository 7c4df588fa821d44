/*
 * Ably auth callback that also exposes its channel name, token expiry and token status change
 * events.
 */
using System;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface ITokenKeeper: IAuthCallback, IDisposable
{
    event Action<TokenStatus, TokenStatus> TokenStatusChanged;

    string ChannelName { get; }

    DateTime? Expiration { get; }
}
