/*
 * Parses the operating system version string from the system information provider and passes when
 * its major.minor part is at least 6.2, recording the raw string as Data.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class OperatingSystemTest : TestExecutor<Test>
{
    private readonly ISystemInformationProvider _systemInformationProvider;
    private const int MinMajorVersion = 6;
    private const int MinMinorVersion = 2;

    public OperatingSystemTest(ISystemInformationProvider systemInformationProvider)
    {
        State.Type = TestType.OperatingSystemVersion;
        _systemInformationProvider = systemInformationProvider;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
        {
            if (_systemInformationProvider != null)
            {
                var info = _systemInformationProvider.GetSystemInformation();
                var parts = info.OperatingSystemVersion.Split('.');
                // A part that is not an integer parses as 0 and so fails; a string with no dot
                // makes parts[1] throw, which the runner records as a failure with the exception
                // message.
                int.TryParse(parts[0], out var majorVersion);
                int.TryParse(parts[1], out var minorVersion);
                // For example, "10.0.19045" passes on major 10, "6.1" fails on minor 1, and "6.2"
                // and "6.3" pass.
                State.Passed = majorVersion > MinMajorVersion || (majorVersion == MinMajorVersion && minorVersion >= MinMinorVersion);
                State.Data = $"{info.OperatingSystemVersion}";
            }
            else
            {
                State.Passed = false;
            }
        }, cancellationToken);
    }
}
