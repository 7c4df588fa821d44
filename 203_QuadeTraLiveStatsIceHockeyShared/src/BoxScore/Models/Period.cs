/*
 * Immutable description of one period: its id, a sequence number, a number and a period type, all
 * fixed by the constructor and exposed read-only.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models
{
    public class Period
    {
        public Period(System.Guid id, int sequenceNumber, int number, PeriodType periodType)
        {
            Id = id;
            SequenceNumber = sequenceNumber;
            Number = number;
            PeriodType = periodType;
        }

        public System.Guid Id { get; }

        public int SequenceNumber { get; }

        public int Number { get; }

        public PeriodType PeriodType { get; }
    }
}
