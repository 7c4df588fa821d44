/*
 * Asks the pre-match test client to measure upload speed, passes at 0.8 or more, and shows the
 * figure with two decimals and a Mbps label.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class UploadSpeedTest : TestExecutor<Test>
{
    private readonly IPreMatchTestClient _preMatchTestClient;
    private const double MinUploadSpeed = 0.8;

    public UploadSpeedTest(IPreMatchTestClient preMatchTestClient)
    {
        State.Type = TestType.UploadSpeed;
        _preMatchTestClient = preMatchTestClient;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        var uploadSpeed = await _preMatchTestClient.CalculateUploadSpeed(cancellationToken);
        // The bound is inclusive: 0.75 fails and shows "0.75 Mbps", while 0.8 passes.
        State.Passed = uploadSpeed >= MinUploadSpeed;
        State.Data = $"{uploadSpeed:N2} Mbps";
    }
}
