/*
 * Carries a bootstrap's final outcome; Success is false when fetching events failed or a
 * BootstrappingFinished handler threw.
 */
using System;

namespace QuadeTra.LiveStats.Aggregation
{
    public sealed class BootstrappingCompleteEventArgs : BootstrappingStatusEventArgs
    {
        public bool Success { get; }

        public BootstrappingCompleteEventArgs(string fixtureId, Guid correlationId, bool success) : base(fixtureId, correlationId)
        {
            Success = success;
        }
    }
}
