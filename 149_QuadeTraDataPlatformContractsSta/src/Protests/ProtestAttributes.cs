/*
 * Protest payload: optional clock readings, an optional reason and a free-text description string.
 * None of these fields is initialized.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Protests
{
    public sealed class ProtestAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public ProtestReason? Reason { get; set; }
        public string Description { get; set; }
    }
}
