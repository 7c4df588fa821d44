/*
 * Message-only exception whose type alone marks a validation failure.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception
{
    public class ValidationException : System.Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
