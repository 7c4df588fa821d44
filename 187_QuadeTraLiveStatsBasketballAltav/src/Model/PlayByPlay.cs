/*
 * Holds the per-period play-by-play as an array copied from the given sequence; a null sequence
 * gives an empty array.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model
{
    public class PlayByPlay
    {
        public PeriodPlayByPlay[] PeriodsPlayByPlay { get; }

        public PlayByPlay(IEnumerable<PeriodPlayByPlay> periodsPlayByPlay)
        {
            PeriodsPlayByPlay = periodsPlayByPlay?.ToArray() ?? new PeriodPlayByPlay[0];
        }
    }
}
