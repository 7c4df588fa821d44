/*
 * Exception with a fixed message: a game cannot be taken over because it does not exist.
 */
namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Exceptions;

public sealed class GameDoesNotExistException() : Exception("Game cannot taken over - it does not exist.");
