/*
 * Compares the server's UTC time with the local UTC clock and passes when they differ by less than
 * 30 seconds in either direction, storing both times in a DateTimeTest state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.DataWarehouse.RestClients;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class DateAndTimeTest : TestExecutor<DateTimeTest>
{
    private const int AllowedDifferenceSeconds = 30;
    private readonly IPreMatchTestClient _preMatchTestClient;

    public DateAndTimeTest(IPreMatchTestClient preMatchTestClient)
    {
        State.Type = TestType.DateAndTime;
        _preMatchTestClient = preMatchTestClient;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        var statsEngineTime = await _preMatchTestClient.GetServerDateTimeUtc(cancellationToken);
        // Local time is read only after the server call returns, so the request's latency adds to
        // the measured gap.
        var localTime = DateTime.UtcNow;
        var diff = (statsEngineTime - localTime).TotalSeconds;

        State.StatsEngineTime = statsEngineTime;
        State.LocalTime = localTime;
        // The bound is strict: a gap of 29.9 s passes and exactly 30 s fails.
        State.Passed = Math.Abs(diff) < AllowedDifferenceSeconds;
    }
}
