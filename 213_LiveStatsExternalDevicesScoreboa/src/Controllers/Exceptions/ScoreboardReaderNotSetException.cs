/*
 * Thrown by the controller's Connect when no reader has been set.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Exceptions
{
    public class ScoreboardReaderNotSetException : Exception
    {
    }
}
