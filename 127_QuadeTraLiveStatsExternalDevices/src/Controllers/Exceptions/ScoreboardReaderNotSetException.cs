/*
 * Thrown when Connect is called before any scoreboard reader is set.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Exceptions
{
    public class ScoreboardReaderNotSetException : Exception
    {
    }
}
