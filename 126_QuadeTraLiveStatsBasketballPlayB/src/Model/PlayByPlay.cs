/*
 * Wraps per-period play-by-play entries in an array copied once at construction, treating a null
 * input as no periods.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model
{
    public class PlayByPlay
    {
        public PeriodPlayByPlay[] PeriodsPlayByPlay { get; }

        public PlayByPlay(IEnumerable<PeriodPlayByPlay> periodsPlayByPlay)
        {
            PeriodsPlayByPlay = periodsPlayByPlay?.ToArray() ?? [];
        }
    }
}
