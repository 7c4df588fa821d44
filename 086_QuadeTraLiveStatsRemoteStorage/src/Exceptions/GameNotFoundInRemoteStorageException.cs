using System;

namespace QuadeTra.LiveStats.RemoteStorage.Exceptions
{
    /// <summary>
    /// Exception that is thrown from Remote Storage when the Game is not found
    /// </summary>
    public sealed class GameNotFoundInRemoteStorageException : Exception
    {
        /// <summary>
        /// GameNotFoundInRemoteStorageException
        /// </summary>
        public GameNotFoundInRemoteStorageException() { }
        /// <summary>
        /// GameNotFoundInRemoteStorageException
        /// </summary>
        public GameNotFoundInRemoteStorageException(string message) : base(message) { }
        /// <summary>
        /// GameNotFoundInRemoteStorageException
        /// </summary>
        public GameNotFoundInRemoteStorageException(string message, Exception innerException) : base(
            message,
            innerException) { }
    }
}
