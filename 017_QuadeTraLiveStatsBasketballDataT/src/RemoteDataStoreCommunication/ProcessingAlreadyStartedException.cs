/*
 * Exception type that carries only a message, which it passes unchanged to the base `Exception`.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class ProcessingAlreadyStartedException : Exception
    {
        public ProcessingAlreadyStartedException(string message) : base(message)
        {
        }
    }
}
