/*
 * Declares another exception type built directly on Exception, not derived from the other one.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public class RemoteGameStorageException : Exception
    {
        public RemoteGameStorageException() { }

        public RemoteGameStorageException(string message) : base(message) { }

        /// <summary>
        /// Wraps a lower-level failure as InnerException and adds a message.
        /// </summary>
        public RemoteGameStorageException(string message, Exception inner) : base(message, inner) { }
    }
}
