/*
 * Loads a finished game for post-game editing, either by fixture id alone or with a stream key,
 * and submits the edits afterwards.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public interface IPostGameEditService
{
    Task LoadRemoteGame(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default);
    Task LoadRemoteGame(string fixtureId, string streamKey, string correlationId = null, CancellationToken cancellationToken = default);
    Task SubmitPostGameEdit(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default);
}
