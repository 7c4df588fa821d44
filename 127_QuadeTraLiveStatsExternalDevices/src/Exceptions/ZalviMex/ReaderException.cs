/*
 * General reader exception carrying a message and, through the second constructor, an optional
 * inner exception.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class ReaderException : Exception
    {
        public ReaderException(string message) : base(message)
        {
        }

        public ReaderException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
