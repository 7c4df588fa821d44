/*
 * Describes one gameset by a number and tiebreak flag fixed at construction, with a UTC start time
 * and a state that callers set afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models
{

    [ExcludeFromCodeCoverage]
    public class Gameset
    {
        public int Number { get; }
        public bool IsTiebreak { get; }
        public DateTime? StartTimeUtc { get; set; }
        public GamesetState State { get; set; }

        public Gameset(int number, bool isTiebreak)
        {
            Number = number;
            IsTiebreak = isTiebreak;
        }
    }
}
