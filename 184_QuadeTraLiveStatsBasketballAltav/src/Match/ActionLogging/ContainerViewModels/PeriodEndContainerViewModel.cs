/*
 * Marks the end of a period in the action log. Its game time is the period's end time, and the
 * actual end moment is captured when it is constructed. It counts as complete only once a
 * confirmation time is also assigned through the public setter.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class PeriodEndContainerViewModel : ActionContainerViewModel
    {
        [DataMember(IsRequired = false, Name = "endTimeUtc")]
        public DateTime? EndTimeUtc { get; }
        
        [DataMember(IsRequired = false, Name = "confirmTimeUtc")]
        public DateTime? ConfirmTimeUtc { get; set; }

        public override ContainerType Type => ContainerType.PeriodEnd;

        public override InGameTimeViewModel GameTime { get; }

        /// <summary>
        /// Always returns 0, because no action id is tied to a period end.
        /// </summary>
        public override int MasterActionId()
        {
            return 0;
        }

        /// <summary>
        /// The constructor always sets EndTimeUtc, so completeness in practice hinges on
        /// ConfirmTimeUtc.
        /// </summary>
        public override bool IsComplete => EndTimeUtc.HasValue && ConfirmTimeUtc.HasValue;

        internal PeriodEndContainerViewModel(PeriodViewModel period, DateTime actualTimeUtc)
        {
            Guard.ArgumentNotNull(period, "period");
            GameTime = period.GetEndTime();
            EndTimeUtc = actualTimeUtc;
        }
    }
}
