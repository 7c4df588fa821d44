#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.ErrorCodes;

/// <summary>
/// An error code for the game cannot be deleted.
/// </summary>
public enum GameDeleteErrorCode
{
    /// <summary>
    /// The game is not found in remote data store.
    /// </summary>
    RemoteDataStoreGameDoesNotExist,

    /// <summary>
    /// The game is not finalized despite the event or is already verified in remote data store
    /// </summary>
    RemoteDataStoreGameIsNotFinalized,

    /// <summary>
    /// The game is not finalized despite the event or is already verified in remote data store
    /// </summary>
    RemoteDataStoreGameIsNotVerified
}
