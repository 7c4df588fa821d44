/*
 * Exposes fixed HeartbeatSourceOptions through IOptions for a Vanilla node, taking the source id,
 * pulse period and expiration as given. The stop timeout is set to one second whatever the inputs
 * are.
 */
using System;
using QuadeTra.LiveStats.Beats.Client;
using QuadeTra.LiveStats.Beats.DataContracts;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.Heartbeat.Configuration
{
    public class HeartbeatSourceOptionsAdapter : IOptions<HeartbeatSourceOptions>
    {
        public HeartbeatSourceOptions Value { get; }

        public HeartbeatSourceOptionsAdapter(string sourceId, TimeSpan period, TimeSpan expiration)
        {
            Value = new HeartbeatSourceOptions
            {
                NodeType = NodeType.Vanilla,
                SourceId = sourceId,
                Period = period,
                Expiration = expiration,
                StopTimeout = TimeSpan.FromSeconds(1)
            };
        }
    }
}
