/*
 * Passes only when the in-venue feed listener reports that it is listening; the check runs on a
 * thread-pool task.
 */
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.InVenueFeed.Listeners;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal sealed class InVenueFeedConnectivityTest : TestExecutor<Test>
{
    private readonly IInVenueFeedListenerStatus _tvFeedListenerStatus;

    public InVenueFeedConnectivityTest(IInVenueFeedListenerStatus tvFeedListenerStatus)
    {
        State.Type = TestType.TvFeed;
        _tvFeedListenerStatus = tvFeedListenerStatus;
    }

    public override async Task Execute(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
            {
                // The null-conditional together with == true makes a missing listener count as a
                // failure instead of throwing.
                State.Passed = _tvFeedListenerStatus?.IsListening == true;
            }, cancellationToken);
    }
}
