/*
 * Exception used to wrap failures, such as a failed event load for a fixture.
 */
using System;

namespace QuadeTra.LiveStats.GameServer
{
    public sealed class GameControllerException : Exception
    {
        public GameControllerException()
        {
        }

        public GameControllerException(string message) : base(message)
        {
        }

        public GameControllerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
