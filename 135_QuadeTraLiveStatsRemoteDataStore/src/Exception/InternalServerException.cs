/*
 * Message-only exception whose type alone marks an internal server failure.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception
{
    public class InternalServerException : System.Exception
    {
        public InternalServerException(string message) : base(message)
        {
        }
    }
}
