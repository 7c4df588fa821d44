/*
 * Groups a stream key and correlation id with a flag for external feeds.
 */
using System;

namespace QuadeTra.LiveStats.Api.Models;

public record PrematchContext
{
    public required string StreamKey { get; init; }
    public required Guid CorrelationId { get; init; }
    public bool ExternalFeed { get; init; }
}
