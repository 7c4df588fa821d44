/*
 * Asks the heartbeat connectivity service whether the connection for the given fixture and
 * optional sport id is alive, and uses the answer as the pass flag.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class RemoteDataHeartbeatConnectivityTest : TestExecutor<Test>
{
    private readonly string _fixtureId;
    private readonly int? _sportId;
    private readonly IHeartbeatConnectivityService _heartbeatConnectivityService;

    public RemoteDataHeartbeatConnectivityTest(string fixtureId, int? sportId, IHeartbeatConnectivityService heartbeatConnectivityService)
    {
        _fixtureId = fixtureId;
        _sportId = sportId;
        _heartbeatConnectivityService = heartbeatConnectivityService;
        State.Type = TestType.RemoteDataHeartbeat;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        // Without a service the test returns early and Passed keeps whatever the state object
        // held; the runner still marks the test Executed.
        if (_heartbeatConnectivityService == null)
        {
            return;
        }

        State.Passed = await _heartbeatConnectivityService.CheckConnectionIsAlive(_fixtureId, _sportId, cancellationToken);
    }
}
