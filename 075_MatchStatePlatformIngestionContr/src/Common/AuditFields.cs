/*
 * Audit record attached to each event: optional and required UTC timestamps, a sequence number and
 * a confidence block.
 */
using System;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

public sealed class AuditFields
{
    public DateTime? StartUtc { get; set; }
    public DateTime? EndUtc { get; set; }
    public int SequenceNumber { get; set; }
    /// <summary>
    /// CreatedUtc and PublishedUtc are non-nullable, so unset values read as DateTime.MinValue
    /// rather than null.
    /// </summary>
    public DateTime CreatedUtc { get; set; }
    public DateTime? EditedUtc { get; set; }
    public DateTime? UpdatedUtc { get; set; }
    public DateTime? InsertedUtc { get; set; }
    public DateTime? DeletedUtc { get; set; }
    public DateTime PublishedUtc { get; set; }
    public DateTime? ConfirmedUtc { get; set; }
    /// <summary>
    /// Confidence starts null despite its non-nullable type, until it is set.
    /// </summary>
    public Confidence Confidence { get; set; } = null!;
}
