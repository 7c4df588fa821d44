/*
 * Defines the shared envelope for every basketball ingestion event. The non-generic base holds
 * identity, fixture, timing, audit and participant data, with Attributes typed as object. The
 * generic subclass re-exposes Attributes as one AttributesBase type. Both views read and write the
 * same backing value.
 */
using System;
using System.Collections.Generic;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball;

public class BasketballEvent
{
    /// <summary>
    /// Properties initialised with null! are non-nullable by contract but stay null until a
    /// deserialiser or caller sets them.
    /// </summary>
    public string Version { get; set; } = null!;
    public EventSource Source { get; set; }
    public string? CorrelationId { get; set; }
    public string? Id { get; set; }
    public string? InsertedBeforeEventId { get; set; }
    public string FixtureId { get; set; } = null!;
    public Fixture Fixture { get; set; } = null!;
    public string EventType { get; set; } = null!;
    public TimeSpan? StartGameClock { get; set; }
    public TimeSpan? EndGameClock { get; set; }
    public Period? Period { get; set; }
    public AuditFields Audit { get; set; } = null!;
    public object? Attributes { get; set; }
    /// <summary>
    /// Collections start as empty instances, so they are not null on a newly constructed event.
    /// </summary>
    public Dictionary<string, string> Tags { get; set; } = [];
    public Competitor? Competitor { get; set; }
    public Competitor[] Competitors { get; set; } = [];
    public Participant[] Participants { get; set; } = [];
    public Dictionary<string, string> ExternalIds { get; set; } = [];
}

public abstract class BasketballEvent<TAttributes> : BasketballEvent where TAttributes : AttributesBase
{
    /// <summary>
    /// The getter's cast throws InvalidCastException when the base value holds another attributes
    /// type. When the base value is null, it returns null despite the non-nullable declared type.
    /// </summary>
    public new TAttributes Attributes
    {
        get => (TAttributes)base.Attributes!;
        set => base.Attributes = value;
    }
}
