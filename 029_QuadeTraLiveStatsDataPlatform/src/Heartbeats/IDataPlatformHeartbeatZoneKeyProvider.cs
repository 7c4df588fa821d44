/*
 * Derives the ZoneKey used for heartbeats from a HeartbeatContext, which keeps key construction
 * apart from the heartbeat.
 */
using QuadeTra.LiveStats.DataPlatform.Contracts;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeatZoneKeyProvider
{
    ZoneKey CreateHeartbeatKey(HeartbeatContext heartbeatContext);
}
