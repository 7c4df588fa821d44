/*
 * A terminal container that is always complete and has no master action, so its master id is 0. It
 * records the final box time in UTC and takes its game time from the last period it is given.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class FinalBoxContainerViewModel : ActionContainerViewModel
    {
        private readonly PeriodViewModel _period;
        public FinalBoxContainerViewModel(PeriodViewModel lastPeriod, DateTime finalBoxTimeUtc)
        {
            _period = lastPeriod;
            FinalBoxTimeUtc = finalBoxTimeUtc;
        }

        [DataMember(Name = "finalBoxTimeUtc")]
        public DateTime FinalBoxTimeUtc { get; }

        public override ContainerType Type => ContainerType.FinalBox;

        /// <summary>
        /// Null when no last period was supplied.
        /// </summary>
        public override InGameTimeViewModel GameTime => _period?.GetEndTime();

        protected override int GetMasterActionId() => 0;

        public override bool IsComplete => true;
    }
}
