/*
 * Uses the client's answer on whether an internet connection is available as the pass flag; any
 * exception from the call reaches the runner, which marks the test failed with the exception
 * message.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class InternetConnectivityTest : TestExecutor<Test>
{
    private readonly IPreMatchTestClient _preMatchTestClient;

    public InternetConnectivityTest(IPreMatchTestClient preMatchTestClient)
    {
        State.Type = TestType.InternetConnectivity;
        _preMatchTestClient = preMatchTestClient;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        State.Passed = await _preMatchTestClient.CheckInternetConnectionIsAvailable(cancellationToken);
    }
}
