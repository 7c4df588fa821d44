/*
 * Builds the heartbeat zone key as a StandardizedZoneKey, copying FixtureId, SourceId and SportId
 * from the heartbeat context unchanged.
 */
using QuadeTra.LiveStats.DataPlatform.Contracts;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public sealed class HeartbeatStandardizedZoneKeyProvider : IDataPlatformHeartbeatZoneKeyProvider
{
    public ZoneKey CreateHeartbeatKey(HeartbeatContext heartbeatContext)
    {
        return new StandardizedZoneKey {
            FixtureId = heartbeatContext.FixtureId,
            SourceId = heartbeatContext.SourceId,
            SportId = heartbeatContext.SportId
        };
    }
}
