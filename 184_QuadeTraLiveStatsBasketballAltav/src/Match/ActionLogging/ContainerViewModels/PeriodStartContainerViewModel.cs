/*
 * Marks the start of a period. Its game time is the period's start time, and the setup time is
 * recorded when it is created. It stays incomplete until StartTimeUtc is assigned later.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class PeriodStartContainerViewModel : ActionContainerViewModel
    {
        /// <summary>
        /// Assigned only by the constructor, although the contract marks it as not required.
        /// </summary>
        [DataMember(IsRequired = false, Name = "setupTimeUtc")]
        public DateTime SetupTimeUtc { get; private set; }

        [DataMember(IsRequired = false, Name = "startTimeUtc")]
        public DateTime? StartTimeUtc { get; set; }

        public override ContainerType Type => ContainerType.PeriodStart;

        public override InGameTimeViewModel GameTime { get; }

        public override int MasterActionId() => 0;

        public override bool IsComplete => StartTimeUtc != null;

        public PeriodStartContainerViewModel(PeriodViewModel period, DateTime setupTimeUtc)
        {
            Guard.ArgumentNotNull(period, "period");
            GameTime = period.GetStartTime();
            SetupTimeUtc = setupTimeUtc;
        }
    }
}
