/*
 * Reads the screen size from the system information provider on a thread-pool task and passes only
 * when height is at least 768 and width at least 1366, recording the size as "width x height".
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class ScreenResolutionTest : TestExecutor<Test>
{
    private readonly ISystemInformationProvider _systemInformationProvider;
    private const int MinHeight = 768;
    private const int MinWidth = 1366;

    public ScreenResolutionTest(ISystemInformationProvider systemInformationProvider)
    {
        State.Type = TestType.ScreenResolution;
        _systemInformationProvider = systemInformationProvider;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
        {
            if (_systemInformationProvider != null)
            {
                var info = _systemInformationProvider.GetSystemInformation();
                // Both limits must hold: 1280 x 800 fails on width, while 1366 x 768 passes.
                State.Passed = info.ScreenHeightPx >= MinHeight && info.ScreenWidthPx >= MinWidth;
                State.Data = $"{info.ScreenWidthPx} x {info.ScreenHeightPx}";
            }
            else
            {
                // A missing provider fails the test and leaves Data unset.
                State.Passed = false;
            }
        }, cancellationToken);
    }
}
