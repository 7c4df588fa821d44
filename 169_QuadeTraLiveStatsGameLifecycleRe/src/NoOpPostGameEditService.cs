/*
 * Every member throws NotSupportedException, so post-game editing fails wherever this is used. The
 * methods are not async, so the exception is thrown at the call itself rather than stored in the
 * returned task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public sealed class NoOpPostGameEditService : IPostGameEditService
{
    public Task LoadRemoteGame(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    public Task LoadRemoteGame(string fixtureId, string streamKey, string correlationId = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    public Task SubmitPostGameEdit(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }
}
