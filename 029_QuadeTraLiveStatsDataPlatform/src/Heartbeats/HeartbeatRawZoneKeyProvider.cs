/*
 * Builds the heartbeat zone key as a RawZoneKey. The context's FixtureId becomes SourceEntityId,
 * and SourceId and SportId are copied unchanged.
 */
using QuadeTra.LiveStats.DataPlatform.Contracts;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public sealed class HeartbeatRawZoneKeyProvider : IDataPlatformHeartbeatZoneKeyProvider
{
    public ZoneKey CreateHeartbeatKey(HeartbeatContext heartbeatContext)
    {
        return new RawZoneKey {
            SourceEntityId = heartbeatContext.FixtureId,
            SourceId = heartbeatContext.SourceId,
            SportId = heartbeatContext.SportId
        };
    }
}
