/*
 * Exception for a cloud that is not connected, built from a message alone or from a message plus
 * an inner exception.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class CloudNotConnectedException : Exception
    {
        public CloudNotConnectedException(string message) : base(message)
        {
        }

        public CloudNotConnectedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
