/*
 * Audit metadata for an event: lifecycle timestamps, of which only the created and published times
 * are non-nullable, plus a sequence number, a confidence record and external IDs.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public sealed class AuditFields
    {
        public DateTime? StartUtc { get; set; }
        public DateTime? EndUtc { get; set; }
        public int SequenceNumber { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime? EditedUtc { get; set; }
        public DateTime? UpdatedUtc { get; set; }
        public DateTime? InsertedUtc { get; set; }
        public DateTime? DeletedUtc { get; set; }
        public DateTime PublishedUtc { get; set; }
        public DateTime? ConfirmedUtc { get; set; }
        public Confidence Confidence { get; set; }
        /// <summary>
        /// Empty array by default, so enumerating it needs no null check.
        /// </summary>
        public ExternalId[] ExternalIds { get; set; } = [];
    }
}
