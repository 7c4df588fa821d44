/*
 * Reads free disk space from the system information provider on a thread-pool task and passes when
 * it is at least 1024 in the provider's units, showing the figure with two decimals and an MB
 * label.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class FreeDiskSpaceTest : TestExecutor<Test>
{
    private readonly ISystemInformationProvider _systemInformationProvider;
    private const int MinDiskSpace = 1024;

    public FreeDiskSpaceTest(ISystemInformationProvider systemInformationProvider)
    {
        State.Type = TestType.FreeDiskSpace;
        _systemInformationProvider = systemInformationProvider;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
            {
                if (_systemInformationProvider != null)
                {
                    var info = _systemInformationProvider.GetSystemInformation();
                    // The bound is inclusive: 1023 fails and 1024 passes.
                    State.Passed = info.FreeDiskSpaceMb >= MinDiskSpace;
                    State.Data = $"{info.FreeDiskSpaceMb:N2} MB";
                }
                else
                {
                    // A missing provider fails the test and leaves Data unset.
                    State.Passed = false;
                }
            }, cancellationToken);
    }
}
