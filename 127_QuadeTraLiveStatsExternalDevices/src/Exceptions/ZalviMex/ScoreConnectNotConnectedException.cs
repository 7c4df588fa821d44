/*
 * Derives from SystemException, unlike its siblings, and accepts only a message, with no inner
 * exception.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex
{
    public class ScoreConnectNotConnectedException : SystemException
    {
        public ScoreConnectNotConnectedException(string message) : base(message)
        {
        }
    }
}
