/*
 * Holds a single time-out action, which is its master action, game time source and only listed
 * action. It is complete exactly when a time-out is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public sealed class TimeOutContainerViewModel : GameActionContainerViewModel
    {
        private TimeOutViewModel _timeOut;

        [DataMember(IsRequired = true, Name = "timeOut")]
        public TimeOutViewModel TimeOut { get => _timeOut; set => SetMemberAction(out _timeOut, value); }

        public override ContainerType Type => ContainerType.TimeOut;

        public override InGameTimeViewModel GameTime => TimeOut?.InGameTime;

        /// <summary>
        /// Falls back to 0 without a time-out.
        /// </summary>
        protected override int GetMasterActionId() => TimeOut?.Id ?? default;
        internal override ActionViewModel GetMasterAction() => TimeOut;

        /// <summary>
        /// Yields nothing when no time-out is set.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (_timeOut != null)
            {
                yield return _timeOut;
            }
        }

        public override bool IsComplete => TimeOut != null;

        /// <summary>
        /// Clears the time-out only when the same instance is passed; any other action returns
        /// false.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (!ReferenceEquals(_timeOut, action))
            {
                return false;
            }
            _timeOut = null;
            return true;
        }
    }
}
