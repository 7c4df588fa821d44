/*
 * Fetches the live stream status synchronously on a thread-pool task and passes when the status
 * names a port, keeping both a small key-value summary and the whole status serialized to JSON.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.DataWarehouse.RestClients;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class LiveStreamConnectivityTest : TestExecutor<Test>
{
    private readonly ILiveStreamHealthCheckClient _liveStreamHealthCheckClient;

    public LiveStreamConnectivityTest(ILiveStreamHealthCheckClient liveStreamHealthCheckClient)
    {
        State.Type = TestType.LiveStream;
        _liveStreamHealthCheckClient = liveStreamHealthCheckClient;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
            {
                var message = _liveStreamHealthCheckClient.GetLiveStreamStatus();
                State.Passed = message.Port != null;
                // The port entry is null when no port was found; failedPorts holds whatever
                // ToString returns for that value.
                State.Values = new Dictionary<string, string>
                {
                    { "port", message.Port?.ToString() },
                    { "failedPorts", message.FailedPorts.ToString() }
                };
                // Data carries the complete status object, so fields missing from Values still
                // reach anyone reading the result.
                State.Data = JsonConvert.SerializeObject(message);
            }, cancellationToken);
    }
}
