/*
 * Pairs a turnover with an optional steal. The turnover drives the container's game time, master
 * action id and completeness, while the steal only adds to the enumerated actions. RemoveAction
 * clears whichever member matches by reference and reports false for anything else.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Steal;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class TurnoverContainerViewModel : GameActionContainerViewModel
    {
        private TurnoverViewModel turnover;
        private StealViewModel steal;

        [DataMember(IsRequired = true, Name = "turnover")]
        public TurnoverViewModel Turnover
        {
            get { return turnover; }
            set { SetMemberAction(out turnover, value); }
        }

        [DataMember(IsRequired = false, Name = "steal")]
        public StealViewModel Steal
        {
            get { return steal; }
            set { SetMemberAction(out steal, value); }
        }

        public override ContainerType Type => ContainerType.Turnover;

        public override InGameTimeViewModel GameTime => Turnover?.InGameTime;

        /// <summary>
        /// Reads Turnover.Id directly, so a turnover must be set before this is called.
        /// </summary>
        public override int MasterActionId()
        {
            return Turnover.Id;
        }

        /// <summary>
        /// Yields the turnover before the steal, skipping either one when it is null.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (turnover != null)
                yield return turnover;
            if (steal != null)
                yield return steal;
        }

        /// <summary>
        /// A missing steal does not make the container incomplete.
        /// </summary>
        public override bool IsComplete => Turnover != null;

        internal override bool RemoveAction(ActionViewModel action)
        {
            if (turnover == action)
                turnover = null;
            else if (steal == action)
                steal = null;
            else
                return false;

            return true;
        }
    }
}
