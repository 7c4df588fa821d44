using System;

namespace QuadeTra.LiveStats.RemoteStorage.Exceptions
{
    /// <summary>
    /// Exception that is thrown from Remote Storage when the events starts with the wrong sequenceNo
    /// </summary>
    public sealed class GapInSequenceException : Exception
    {
        /// <summary>
        /// GapInSequenceException
        /// </summary>
        public GapInSequenceException() { }
        /// <summary>
        /// GapInSequenceException
        /// </summary>
        public GapInSequenceException(string message) : base(message) { }
        /// <summary>
        /// GapInSequenceException
        /// </summary>
        public GapInSequenceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
