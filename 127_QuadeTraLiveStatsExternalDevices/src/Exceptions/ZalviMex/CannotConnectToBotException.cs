/*
 * Exception for a failed attempt to connect to a bot; it carries a message and, optionally, the
 * underlying cause.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class CannotConnectToBotException : Exception
    {
        public CannotConnectToBotException(string message) : base(message)
        {
        }

        public CannotConnectToBotException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
