/*
 * Exposes an event that carries ConnectionStatusEventArgs for changes in heartbeat connection
 * status.
 */
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeatService
{
    event EventHandler<ConnectionStatusEventArgs> HeartbeatStatusChanged;
}
