/*
 * Collects one group of substitutions, identified by a group id. Players going out and coming in
 * are kept in two sets ordered by shirt number. AddSubstitution creates the action, points it back
 * at this container and files it by type. RemoveAction uses the action's IsOut flag to choose the
 * set. Team and game time come from the first enumerated action, with outgoing substitutions
 * first, so a new group reports Unspecified and null. The container always counts as complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Substitution;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class SubstitutionsContainerViewModel : GameActionContainerViewModel
    {
        /// <summary>
        /// The ordering looks only at the player, so SortedSet.Add ignores a substitution whose
        /// player compares equal to one already in the same set.
        /// </summary>
        private readonly SortedSet<SubstitutionViewModel> subsOut = new SortedSet<SubstitutionViewModel>(new SubstitutionPlayerShirtNumberComparer());
        private readonly SortedSet<SubstitutionViewModel> subsIn = new SortedSet<SubstitutionViewModel>(new SubstitutionPlayerShirtNumberComparer());

        public override ContainerType Type => ContainerType.Substitutions;

        public override InGameTimeViewModel GameTime => GetFirstSub()?.InGameTime;

        public override int MasterActionId() => 0;

        public override bool IsComplete => true;

        [DataMember(IsRequired = true, Name = "substitutionGroupId")]
        public Guid SubstitutionGroupId { get; }

        [DataMember(IsRequired = true, Name = "team")]
        public TeamIdDto Team => (GetFirstSub()?.TeamId).GetValueOrDefault(TeamIdDto.Unspecified);

        [DataMember(IsRequired = false, Name = "subsIn")]
        public SubstitutionViewModel[] SubsIn => subsIn.ToArray();

        [DataMember(IsRequired = false, Name = "subsOut")]
        public SubstitutionViewModel[] SubsOut => subsOut.ToArray();

        internal override IEnumerable<ActionViewModel> GetActions()
        {
            return SubsOut.Concat<ActionViewModel>(SubsIn);
        }

        internal override bool RemoveAction(ActionViewModel action)
        {
            // Returns false for any action that is not a substitution. Otherwise the result is
            // whether the chosen set actually held it.
            return !(action is SubstitutionViewModel s) ? false : (s.IsOut ? subsOut : subsIn).Remove(s);
        }

        private ActionViewModel GetFirstSub()
        {
            return GetActions().FirstOrDefault();
        }

        internal SubstitutionsContainerViewModel(Guid substitutionGroupId)
        {
            SubstitutionGroupId = substitutionGroupId;
        }

        /// <summary>
        /// First throws InvalidOperationException when no substitution in either set has the id.
        /// </summary>
        internal SubstitutionViewModel GetSubstitution(int substitutionId)
        {
            return SubsOut.Concat(SubsIn).First(item => item.Id == substitutionId);
        }

        internal SubstitutionViewModel AddSubstitution(int substitutionId, InGameTimeViewModel actionTime, PlayerViewModel player, SubstitutionTypeDto subType)
        {
            var substitution = new SubstitutionViewModel(substitutionId, actionTime, subType, player)
            {
                Container = this
            };
            (subType == SubstitutionTypeDto.In ? subsIn : subsOut).Add(substitution);
            return substitution;
        }

        private class SubstitutionPlayerShirtNumberComparer : IComparer<SubstitutionViewModel>
        {
            private static readonly PlayerShirtNumberComparer PlayerComparer = new PlayerShirtNumberComparer();

            /// <summary>
            /// The same reference compares as equal, and null sorts before non-null, before any
            /// players are compared.
            /// </summary>
            public int Compare(SubstitutionViewModel x, SubstitutionViewModel y)
            {
                if (object.ReferenceEquals(x, y))
                    return 0;
                if (x == null)
                    return -1;
                if (y == null)
                    return 1;

                return PlayerComparer.Compare(x.Player, y.Player);
            }
        }
    }
}
