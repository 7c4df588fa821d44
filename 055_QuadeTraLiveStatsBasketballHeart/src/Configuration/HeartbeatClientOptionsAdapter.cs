/*
 * Wraps a fixed endpoint and API key in an IOptions<HeartbeatClientOptions>, so callers that
 * expect the options pattern can be given them without configuration binding.
 */
using QuadeTra.LiveStats.Beats.Client;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.Heartbeat.Configuration
{
    public class HeartbeatClientOptionsAdapter : IOptions<HeartbeatClientOptions>
    {
        public HeartbeatClientOptions Value { get; }

        public HeartbeatClientOptionsAdapter(string endpoint, string apiKey)
        {
            Value = new HeartbeatClientOptions
            {
                ApiKey = apiKey,
                Endpoint = endpoint
            };
        }
    }
}
