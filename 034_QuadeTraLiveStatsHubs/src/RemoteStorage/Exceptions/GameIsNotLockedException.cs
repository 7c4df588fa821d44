/*
 * Exception with a fixed message: a game cannot be taken over because no other machine has locked
 * it.
 */
namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Exceptions;

public sealed class GameIsNotLockedException() : Exception("Game cannot taken over - it is not locked by other machine.");
