/*
 * Holds the stoppage-time entries of a game, starting as an empty array rather than null.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models
{
    public sealed class GameInformation
    {
        public GameInformation()
        {
            ExtraTimes = Array.Empty<ExtraTime>();
        }

        public ExtraTime[] ExtraTimes { get; set; }
    }
}
