/*
 * Raised by the scoreboard model activators when a message is too short or carries an unknown
 * clock status character. The cloud reader logs and drops such messages.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class ModelValidationException : Exception
    {
        public ModelValidationException(string message)
            : base(message)
        {
        }

        public ModelValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
