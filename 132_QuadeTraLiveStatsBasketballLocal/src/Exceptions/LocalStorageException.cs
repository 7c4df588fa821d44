/*
 * Defines the exception type for local storage failures, optionally wrapping the underlying
 * exception that caused it.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Exceptions
{
    public class LocalStorageException : Exception
    {
        public LocalStorageException(string message)
            : base(message)
        {
        }

        public LocalStorageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
