/*
 * Message-only exception whose type alone marks a batch size failure.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception
{
    public class BatchSizeException : System.Exception
    {
        public BatchSizeException(string message) : base(message)
        {
        }
    }
}
