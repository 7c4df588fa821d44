/*
 * Declares a separate exception type so callers can catch these failures apart from other
 * exceptions.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileReaderException : Exception
    {
        public GameFileReaderException() { }

        public GameFileReaderException(string message) : base(message) { }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its stack trace survives.
        /// </summary>
        public GameFileReaderException(string message, Exception innerException) : base(message, innerException) { }
    }
}
