/*
 * Wraps a single time-out action. Its game time and master action id come from that action, and
 * the container is complete only once the action is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class TimeOutContainerViewModel : GameActionContainerViewModel
    {
        private TimeOutViewModel timeOut;

        [DataMember(IsRequired = true, Name = "timeOut")]
        public TimeOutViewModel TimeOut
        {
            get => timeOut;
            set => SetMemberAction(out timeOut, value);
        }

        public override ContainerType Type => ContainerType.TimeOut;

        public override InGameTimeViewModel GameTime => TimeOut?.InGameTime;

        /// <summary>
        /// Unlike GameTime, this reads TimeOut.Id with no null check, so a time-out must be set
        /// before it is called.
        /// </summary>
        public override int MasterActionId()
        {
            return TimeOut.Id;
        }

        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (timeOut != null)
                yield return timeOut;
        }

        public override bool IsComplete => TimeOut != null;

        internal override bool RemoveAction(ActionViewModel action)
        {
            // Compares by reference and reports any other action as not removed, leaving the
            // time-out in place.
            if (timeOut != action)
                return false;
            timeOut = null;
            return true;
        }
    }
}
