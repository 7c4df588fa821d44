/*
 * Exception with a fixed message: a game cannot be taken over because it is finalized.
 */
namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Exceptions;

public sealed class GameIsFinalizedException() : Exception("Game cannot taken over - it is finalized.");
