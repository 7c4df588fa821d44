/*
 * Reads the remaining battery charge from the power supply provider on a thread-pool task and
 * passes when it is at least 50 percent, recording the percentage as Data; a missing provider
 * fails the test and leaves Data unset.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class BatteryStatusTest : TestExecutor<Test>
{
    private readonly IPowerSupplyStatusProvider _powerSupplyStatusProvider;

    public BatteryStatusTest(IPowerSupplyStatusProvider powerSupplyStatusProvider)
    {
        State.Type = TestType.BatteryStatus;
        _powerSupplyStatusProvider = powerSupplyStatusProvider;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        // If the token is already cancelled, the task never starts and the await throws, which the
        // runner records as a failure.
        await Task.Run(() =>
            {
                if (_powerSupplyStatusProvider != null)
                {
                    // The bound is inclusive: 50 passes and 49 fails.
                    State.Passed = _powerSupplyStatusProvider.Status.RemainingBatteryChargePercent >= 50;
                    State.Data = $"{_powerSupplyStatusProvider.Status.RemainingBatteryChargePercent}%";
                }
                else
                {
                    State.Passed = false;
                }
            }, cancellationToken);
    }
}
