using System;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

/// <summary>
/// Passes only when the laptop is running on battery, so AC fails, also while it charges the battery.
/// </summary>
internal sealed class PowerSourceTest : TestExecutor<Test>
{
    private readonly IPowerSupplyStatusProvider _powerSupplyStatusProvider;

    public PowerSourceTest(IPowerSupplyStatusProvider powerSupplyStatusProvider)
    {
        State.Type = TestType.PowerStatus;
        _powerSupplyStatusProvider = powerSupplyStatusProvider;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
            {
                if (_powerSupplyStatusProvider != null)
                {
                    // A power source outside the two listed values throws, and the runner
                    // records that as a failure with the exception message.
                    State.Passed = _powerSupplyStatusProvider.Status.PowerSource switch
                    {
                        PowerSource.Battery => true,
                        PowerSource.Ac => false,
                        _ => throw new NotSupportedException($"Power source type {_powerSupplyStatusProvider.Status.PowerSource} is not supported.")
                    };
                }
                else
                {
                    State.Passed = false;
                }
            }, cancellationToken);
    }
}
