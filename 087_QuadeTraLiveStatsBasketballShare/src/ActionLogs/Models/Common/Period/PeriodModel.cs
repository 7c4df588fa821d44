/*
 * Serializable state of one period in an action log. It holds the period's identity, length, time
 * left, lifecycle status and the metadata of its create, start and finish actions.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period
{
    [DataContract]
    public class PeriodModel
    {
        [DataMember(IsRequired = true, Name = "number")]
        public int Number { get; set; }

        [DataMember(IsRequired = true, Name = "isOvertime")]
        public bool IsOvertime { get; set; }
        
        [DataMember(Name = "length")]
        public TimeSpan Length { get; set; }

        /// <summary>
        /// The period handlers' clock reset reads this value while the status is below Finished.
        /// </summary>
        [DataMember(IsRequired = true, Name = "lengthMilliseconds")]
        public TimeSpan RemainingTime { get; set; }

        [DataMember(IsRequired = true, Name = "status")]
        public PeriodStatus Status { get; set; }

        [DataMember(IsRequired = false, Name = "periodCreateAction")]
        public PeriodActionModel PeriodCreateAction { get; set; }

        [DataMember(IsRequired = false, Name = "periodStartAction")]
        public PeriodActionModel? PeriodStartAction { get; set; }

        [DataMember(IsRequired = false, Name = "periodFinishAction")]
        public PeriodActionModel? PeriodFinishAction { get; set; }

        /// <summary>
        /// Starts the period with its whole length remaining, so a 12-minute period begins at
        /// 12:00. The action models are left for the handlers to set.
        /// </summary>
        public PeriodModel(PeriodInfoDto info, PeriodStatus status)
        {
            Number = info.Number;
            Length = info.Length;
            RemainingTime = info.Length;
            IsOvertime = info.IsOvertime;
            Status = status;
        }
    }
}
