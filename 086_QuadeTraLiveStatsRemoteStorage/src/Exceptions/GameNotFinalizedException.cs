using System;

namespace QuadeTra.LiveStats.RemoteStorage.Exceptions
{
    /// <summary>
    /// Exception that is thrown from Remote Storage when the Game is not finalized
    /// </summary>
    public sealed class GameNotFinalizedException : Exception
    {
        /// <summary>
        /// GameNotFinalizedException
        /// </summary>
        public GameNotFinalizedException() { }
        /// <summary>
        /// GameNotFinalizedException
        /// </summary>
        public GameNotFinalizedException(string message) : base(message) { }
        /// <summary>
        /// GameNotFinalizedException
        /// </summary>
        public GameNotFinalizedException(string message, Exception innerException) : base(
            message,
            innerException) { }
    }
}
