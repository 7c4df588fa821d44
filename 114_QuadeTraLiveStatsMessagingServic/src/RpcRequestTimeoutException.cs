/*
 * Exception that carries only a message string and adds no fields of its own.
 */
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class RpcRequestTimeoutException : Exception
    {
        public RpcRequestTimeoutException(string message) : base(message)
        {
        }
    }
}
