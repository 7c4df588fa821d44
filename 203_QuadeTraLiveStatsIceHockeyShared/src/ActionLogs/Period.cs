/*
 * Immutable description of one period: its id, sequence number, number and type. ActionLogValue
 * stores these by id, and the values are copied onto a video review action inserted into that
 * period.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public class Period
    {
        #region Constructor
        public Period(Guid periodId, int sequenceNumber, int number, PeriodType periodType)
        {
            PeriodId = periodId;
            SequenceNumber = sequenceNumber;
            Number = number;
            PeriodType = periodType;
        }
        #endregion

        #region Properties

        public Guid PeriodId { get; }
        public int SequenceNumber { get; }
        public int Number { get; }
        public PeriodType PeriodType { get; }

        #endregion
    }
}
