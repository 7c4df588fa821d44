/*
 * Base exception type for the client; it adds no members, and each constructor passes its
 * arguments straight to System.Exception.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions
{
    /// <summary>
    /// Unsealed, so client exceptions such as ArchivingInProgressException derive from it.
    /// </summary>
    public class RemoteDataStoreClientException : Exception
    {
        public RemoteDataStoreClientException() : base()
        {

        }

        public RemoteDataStoreClientException(string message) : base(message)
        {

        }

        public RemoteDataStoreClientException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
