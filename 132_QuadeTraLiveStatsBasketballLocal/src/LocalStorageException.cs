/*
 * Exception type carrying a message and, through the second constructor, an inner exception as its
 * cause.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public class LocalStorageException : Exception
    {
        public LocalStorageException(string message) : base(message)
        {
        }

        public LocalStorageException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
