/*
 * Message-only exception whose type alone marks a forbidden outcome.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception
{
    public class ForbiddenException : System.Exception
    {
        public ForbiddenException(string message) : base(message)
        {
        }
    }
}
