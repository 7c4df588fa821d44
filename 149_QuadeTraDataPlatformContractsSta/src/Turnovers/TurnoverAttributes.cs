/*
 * Turnover payload: optional clock readings, an optional turnover type and a HasStealer flag. All
 * of them are nullable, so each may be absent.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Turnovers
{
    public sealed class TurnoverAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public TurnoverType? Type { get; set; }
        public bool? HasStealer { get; set; }
    }
}
