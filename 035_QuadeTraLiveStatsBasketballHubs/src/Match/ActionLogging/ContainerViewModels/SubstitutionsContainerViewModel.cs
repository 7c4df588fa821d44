/*
 * Gathers one substitution group for a team, keeping players going out and players coming in as
 * two separate lists. Each list is re-sorted by player shirt number on every add. The first
 * substitution, taken from the out list before the in list, supplies the game time, the team and
 * the master action. GetPlayersOnCourtAfterSubstitution applies the group to an array of on-court
 * player ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Core;
using Guard = QuadeTra.LiveStats.Core.Guard;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public sealed class SubstitutionsContainerViewModel : GameActionContainerViewModel
    {
        public override ContainerType Type => ContainerType.Substitutions;

        /// <summary>
        /// Null when the group holds no substitutions.
        /// </summary>
        public override InGameTimeViewModel GameTime => GetFirstSub()?.InGameTime;

        /// <summary>
        /// The id stays 0 even though GetMasterAction returns the first substitution.
        /// </summary>
        protected override int GetMasterActionId() => 0;
        internal override ActionViewModel GetMasterAction() => GetFirstSub();
        /// <summary>
        /// Treated as complete whatever the lists contain, even when both are empty.
        /// </summary>
        public override bool IsComplete => true;

        [DataMember(IsRequired = true, Name = "substitutionGroupId")]
        public Guid SubstitutionGroupId { get; }

        /// <summary>
        /// Falls back to 0 when there are no substitutions.
        /// </summary>
        [DataMember(IsRequired = true, Name = "team")]
        public TeamIdDto Team => GetFirstSub()?.TeamId ?? 0;

        /// <summary>
        /// Each read returns a new array, so changing it leaves the container's list unchanged; the
        /// same applies to SubsOut.
        /// </summary>
        [DataMember(IsRequired = false, Name = "subsIn")]
        public SubstitutionViewModel[] SubsIn
            => _subsIn.ToArray();

        [DataMember(IsRequired = false, Name = "subsOut")]
        public SubstitutionViewModel[] SubsOut
            => _subsOut.ToArray();

        [DataMember(IsRequired = false, Name = "playersOnCourt")]
        public PlayerViewModel[] PlayersOnCourt { get; set; }

        internal long[] Team1PlayersOnCourt { get; set; }
        internal long[] Team2PlayersOnCourt { get; set; }

        /// <summary>
        /// Lists every out-substitution before any in-substitution, which decides what GetFirstSub
        /// returns.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            return SubsOut
                .Concat<ActionViewModel>(SubsIn);
        }

        internal bool IsLegacyContainer { get; set; }

        /// <summary>
        /// Returns false for any other action type. Otherwise it removes from the list picked by
        /// IsOut and returns false if the entry was not in that list.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (!(action is SubstitutionViewModel substitution))
            {
                return false;
            }

            var subs = substitution.IsOut ? _subsOut : _subsIn;
            var removed = subs.Remove(substitution);

            return removed;
        }

        private readonly List<SubstitutionViewModel> _subsOut = new List<SubstitutionViewModel>();
        private readonly List<SubstitutionViewModel> _subsIn = new List<SubstitutionViewModel>();

        private ActionViewModel GetFirstSub()
        {
            return GetActions().FirstOrDefault();
        }

        internal SubstitutionsContainerViewModel(Guid substitutionGroupId)
        {
            SubstitutionGroupId = substitutionGroupId;
        }

        /// <summary>
        /// Searches out then in; First throws InvalidOperationException when no substitution has
        /// the given id.
        /// </summary>
        internal SubstitutionViewModel GetSubstitution(int substitutionId)
        {
            return SubsOut
                .Concat(SubsIn)
                .First(item => item.Id == substitutionId);
        }

        /// <summary>
        /// Creates the substitution linked back to this container and appends it to the in list
        /// when subType is In, or to the out list otherwise. It then re-sorts that whole list by
        /// shirt number.
        /// </summary>
        internal SubstitutionViewModel AddSubstitution(int substitutionId, InGameTimeViewModel actionTime, PlayerViewModel player, SubstitutionTypeDto subType)
        {
            var substitutionViewModel = new SubstitutionViewModel(substitutionId, actionTime, subType, player)
            {
                Container = this
            };
            var list = subType == SubstitutionTypeDto.In ? _subsIn : _subsOut;

            list.Add(substitutionViewModel);
            list.Sort(new SubstitutionPlayerShirtNumberComparer());

            return substitutionViewModel;
        }

        /// <summary>
        /// Example: before [1,2,3,4,5], outs for player 3, ins for player 8 → [1,2,4,5,8].
        /// Remaining ids keep their input order, and incoming ids are appended in the in-list's
        /// shirt order.
        /// </summary>
        internal long[] GetPlayersOnCourtAfterSubstitution(long[] playersOnCourtBeforeSubstitution)
        {
            var subsOutPlayerIds = _subsOut.Select(s => s.Player.Id).ToArray();
            var playersOnCourtAfterSubstitution =
                playersOnCourtBeforeSubstitution.Where(playerId => playerId.NotIn(subsOutPlayerIds)).ToList();

            foreach (var subIn in _subsIn)
            {
                playersOnCourtAfterSubstitution.Add(subIn.Player.Id);
            }

            return playersOnCourtAfterSubstitution.ToArray();
        }

        /// <summary>
        /// Null entries sort before non-null ones; two non-null entries are ordered by comparing
        /// their players with PlayerShirtNumberComparer.
        /// </summary>
        private sealed class SubstitutionPlayerShirtNumberComparer : IComparer<SubstitutionViewModel>
        {
            private static readonly PlayerShirtNumberComparer _playerComparer = new PlayerShirtNumberComparer();

            public int Compare(SubstitutionViewModel x, SubstitutionViewModel y)
            {
                if (ReferenceEquals(x, y))
                {
                    return 0;
                }

                if (x == null)
                {
                    return -1;
                }

                if (y == null)
                {
                    return 1;
                }

                return _playerComparer.Compare(x.Player, y.Player);
            }
        }

        /// <summary>
        /// Gives every substitution in the group the same game time, so the group's GameTime
        /// follows the new value.
        /// </summary>
        internal void SetActionTimeForAllSubstitutions(InGameTimeViewModel actionTime)
        {
            foreach (var subsIn in _subsIn)
            {
                subsIn.InGameTime = actionTime;
            }

            foreach (var subsOut in _subsOut)
            {
                subsOut.InGameTime = actionTime;
            }
        }
    }
}
