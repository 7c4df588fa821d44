/*
 * Holds the per-fixture facts the heartbeat logic needs: game id, start time, and whether the
 * match has started or been finalized. Rebootstrapping resets all of them, so replayed events
 * rebuild the value from scratch.
 */
using System;
using QuadeTra.LiveStats.Aggregation;

/// <summary>
/// Controls what aggregated value are the ones that trigger the lock & pulse
/// </summary>
namespace QuadeTra.LiveStats.Basketball.HeartBeat
{
    public class HeartbeatValue : AggregatedValueBase
    {
        public int? GameId { get; set; }
        public bool IsStarted { get; set; } // gamestarted was sent
        public bool IsFinalized { get; set; }
        public DateTime? GameStartTimeUtc { get; set; }

        public TimeSpan? GetTimeToGameStart()
        {
            if (!GameStartTimeUtc.HasValue)
            {
                return null;
            }

            // The result is negative once the scheduled start has passed. For example, a start at
            // 10:00 read at 10:05 gives minus five minutes.
            var timeToGameStart = GameStartTimeUtc.Value - DateTime.UtcNow;
            return timeToGameStart;
        }

        public HeartbeatValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public override void StartRebootstrapping()
        {
            // Clear runs before the base rebootstrap starts, so state left over from before the
            // replay cannot survive it.
            Clear();
            base.StartRebootstrapping();
        }

        private void Clear()
        {
            GameId = null;
            IsStarted = false;
            IsFinalized = false;
            GameStartTimeUtc = null;
        }
    }
}
