namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

/// <summary>
/// One connection state change as subscribers see it; ChannelName is null for a connection that
/// serves more than one channel.
/// </summary>
public sealed record ConnectionStateInfo(string ChannelName, ConnectionState Current, ConnectionState Previous, bool HasErrors);
