using System.Threading;
using System.Threading.Tasks;
namespace QuadeTra.LiveStats.PostGameEdit.Interfaces;

/// <summary>
/// Represents a service to import a remote game to db for post game edit
/// </summary>
public interface IPostGameEditService
{
    /// <summary>
    /// Import a remote game to db for post game edit.
    /// This will validate that the game is finalized before importing.
    /// </summary>
    /// <param name="fixtureId">The fixture id of the game to import</param>
    /// <param name="correlationId">Optional. A tag to correlate the operation in python logs</param>
    /// <param name="cancellationToken">A token which may be triggered to cancel an asynchronous operation.</param>
    Task LoadRemoteGame(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Import a remote game to db for post game edit using a stream key.
    /// This will validate that the game is finalized before importing.
    /// </summary>
    /// <param name="fixtureId">The fixture id of the game to import</param>
    /// <param name="streamKey">A key that identifies the stream</param>
    /// <param name="correlationId">Optional. A tag to correlate the operation in python logs</param>
    /// <param name="cancellationToken">A token which may be triggered to cancel an asynchronous operation.</param>
    Task LoadRemoteGame(string fixtureId, string streamKey, string? correlationId = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Submit post game edits to remote data platforms.
    /// </summary>
    /// <param name="fixtureId">The id of the fixture to submit</param>
    /// <param name="correlationId">Optional. A tag to correlate the operation in python logs</param>
    /// <param name="cancellationToken">A token which may be triggered to cancel an asynchronous operation.</param>
    Task SubmitPostGameEdit(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default);
}
