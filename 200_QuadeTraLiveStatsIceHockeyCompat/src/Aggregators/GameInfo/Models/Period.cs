/*
 * Holds one period's numbering, type and UTC start and end times. GameInfoValue.SetUpPeriod
 * creates it with numbers and type, and StartPeriod and EndPeriod later fill the times, which stay
 * at DateTime's default until then. All five fields are equality components, so the times count
 * too.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo.Models
{
    public class Period : Equatable
    {
        public int SequenceNumber { get; set; }
        public int Number { get; set; }
        public PeriodType PeriodType { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public DateTime EndTimeUtc { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return SequenceNumber;
            yield return Number;
            yield return PeriodType;
            yield return StartTimeUtc;
            yield return EndTimeUtc;
        }
    }
}
