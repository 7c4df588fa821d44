/*
 * Accepts every takeover request and does nothing, returning a completed task.
 * GameLifecycleRemoteManager would therefore still raise GameTakenOver.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public sealed class NoOpGameTakeoverService : IGameTakeoverService
{
    public Task TakeOverGameAsync(
        string fixtureId, 
        string streamKey,
        Guid correlationId,
        CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
