/*
 * Implements the post game edit contract as a stub: every operation throws NotSupportedException
 * from the call itself, before any task is returned, so the caller gets the failure at the call
 * and not when awaiting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.PostGameEdit.Interfaces;
namespace QuadeTra.LiveStats.PostGameEdit;

/// <summary>
/// Represents a post game edit service that supports no operations
/// </summary>
public sealed class NoOpPostGameEditService : IPostGameEditService
{
    /// <inheritdoc />
    public Task LoadRemoteGame(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }
    /// <inheritdoc />
    public Task LoadRemoteGame(string fixtureId, string streamKey, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public Task SubmitPostGameEdit(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        // Submitting fails the same way, so nothing is sent to any remote target.
        throw new NotSupportedException();
    }
}
