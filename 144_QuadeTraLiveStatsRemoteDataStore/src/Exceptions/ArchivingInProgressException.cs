/*
 * Defines a sealed exception deriving from the client's base exception, so handlers catching
 * RemoteDataStoreClientException also receive it.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions
{
    /// <summary>
    /// Adds no state; each constructor forwards its arguments to the base.
    /// </summary>
    public sealed class ArchivingInProgressException : RemoteDataStoreClientException
    {
        public ArchivingInProgressException() : base()
        {

        }

        public ArchivingInProgressException(string message) : base(message)
        {

        }

        public ArchivingInProgressException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
