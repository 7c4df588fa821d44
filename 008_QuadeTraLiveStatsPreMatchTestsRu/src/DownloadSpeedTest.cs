/*
 * Asks the pre-match test client to measure download speed, passes at 3 or more, and records the
 * figure with two decimals and a Mbps label.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class DownloadSpeedTest : TestExecutor<Test>
{
    private readonly IPreMatchTestClient _preMatchTestClient;

    private const int MinDownloadSpeed = 3;

    public DownloadSpeedTest(IPreMatchTestClient preMatchTestClient)
    {
        State.Type = TestType.DownloadSpeed;
        _preMatchTestClient = preMatchTestClient;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        var downloadSpeed = await _preMatchTestClient.CalculateDownloadSpeed(cancellationToken);
        // The bound is inclusive: 2.5 fails and shows "2.50 Mbps", while 3 passes.
        State.Passed = downloadSpeed >= MinDownloadSpeed;
        State.Data = $"{downloadSpeed:N2} Mbps";
    }
}
