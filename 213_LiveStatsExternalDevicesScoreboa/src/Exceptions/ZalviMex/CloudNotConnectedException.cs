/*
 * Exception subclass with just the two standard constructors, which lets a caller catch this case
 * apart from other failures.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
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
