/*
 * Asks the data platform connectivity service whether the connection for the fixture id given at
 * construction is alive, and uses the answer as the pass flag.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.DataPlatform;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class DataPlatformConnectivityTest : TestExecutor<Test>
{
    private readonly string _fixtureId;
    private readonly IDataPlatformConnectivityService _service;

    public DataPlatformConnectivityTest(string fixtureId, IDataPlatformConnectivityService service)
    {
        _fixtureId = fixtureId;
        _service = service;
        State.Type = TestType.DataPlatformHeartbeat;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        // With no service the test returns without touching Passed, so the result keeps whatever
        // the state object already held.
        if (_service == null)
        {
            return;
        }

        State.Passed = await _service.CheckConnectionIsAlive(_fixtureId, cancellationToken);
    }
}
