/*
 * Fixture-level operations on the remote store: importing, post-game edits, status queries,
 * locking and taking over control. All are asynchronous, with an optional correlation id and a
 * cancellation token, and the interface also carries the inherited publish status and connection
 * events.
 */
using QuadeTra.LiveStats.RemoteStorage.Models;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface IRemoteFixtureService : INotifyPublishStatusChanged
{
    Task ImportFixture(string fixtureId, ImportFixtureSettings settings, string? correlationId = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// This overload adds a streamKey to the import; ImportAndTakeOverControl takes one too.
    /// </summary>
    Task ImportFixture(string fixtureId, string streamKey, ImportFixtureSettings settings, string? correlationId = null, CancellationToken cancellationToken = default);

    Task SubmitPostGameEdit(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default);

    Task<FixtureStatus> GetFixtureStatus(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default);

    Task LockFixture(string fixtureId, bool isForced, string? correlationId = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns a bool and takes no stream key, unlike ImportAndTakeOverControl below.
    /// </summary>
    Task<bool> CanImportAndTakeOverControl(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default);

    Task ImportAndTakeOverControl(string fixtureId, string streamKey, string? correlationId = null, CancellationToken cancellationToken = default);
}
