/*
 * Exception named for a bot that could not be found, carrying a message and optionally the
 * exception that caused it.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class BotNotFoundException : Exception
    {
        public BotNotFoundException(string message) 
            : base(message)
        {
        }

        public BotNotFoundException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
