/*
 * Reads the total RAM figure from the system information provider on a thread-pool task and passes
 * when it is at least 2048, reporting the figure with two decimals and an MB label.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class MemoryTest : TestExecutor<Test>
{
    private readonly ISystemInformationProvider _systemInformationProvider;
    private const int MinMemorySize = 2048;

    public MemoryTest(ISystemInformationProvider systemInformationProvider)
    {
        State.Type = TestType.Memory;
        _systemInformationProvider = systemInformationProvider;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
        {
            if (_systemInformationProvider != null)
            {
                var info = _systemInformationProvider.GetSystemInformation();
                // This checks the total memory, not the free memory; 2047 fails and 2048 passes.
                State.Passed = info.RamTotalMemoryMb >= MinMemorySize;
                State.Data = $"{info.RamTotalMemoryMb:N2} MB";
            }
            else
            {
                // A missing provider means a failed test with Data left unset.
                State.Passed = false;
            }
        }, cancellationToken);
    }
}
