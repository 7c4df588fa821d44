/*
 * Builds the exception raised when no possession record exists for an aggregate, putting the
 * aggregate's Guid into the message.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    // ReSharper disable once InconsistentNaming
    internal static class ErrorCodes
    {
        public static InvalidOperationException PossessionNotFound(Guid aggregateId)
        {
            return new InvalidOperationException($"Possession not found for aggregate: '{aggregateId}'");
        }
    }
}
