/*
 * Exception for a scoreboard that is not connected, with a message-only and a
 * message-plus-inner-exception constructor.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class ScoreboardNotConnectedException : Exception
    {
        public ScoreboardNotConnectedException(string message) : base(message)
        {
        }

        public ScoreboardNotConnectedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
