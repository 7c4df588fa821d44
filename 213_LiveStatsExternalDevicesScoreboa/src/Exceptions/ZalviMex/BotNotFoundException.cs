/*
 * Plain exception subclass with only the standard message and message-plus-inner-exception
 * constructors, so callers can catch it by type.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class BotNotFoundException : Exception
    {
        public BotNotFoundException(string message) : base(message)
        {
        }

        public BotNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
