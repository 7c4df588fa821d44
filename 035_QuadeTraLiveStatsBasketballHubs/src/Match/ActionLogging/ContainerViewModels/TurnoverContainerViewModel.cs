/*
 * Holds a turnover and an optional steal, with the turnover as master action and the source of
 * game time. Completeness depends on two static subtype lists shared by every instance, which tell
 * whether a missing player is acceptable. For possession, the ball goes to the opponent of the
 * team that committed the turnover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Steal;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class TurnoverContainerViewModel : GameActionContainerViewModel , IPossessionChangingActionContainer
    {
        /// <summary>
        /// Static and empty by default, so both lists apply to every instance once assigned; while
        /// both are empty, IsComplete only needs a turnover whose subtype is not None.
        /// </summary>
        [IgnoreDataMember]
        public static IReadOnlyCollection<TurnoverSubtype> PersonalTurnovers { get; set; }
            = Array.Empty<TurnoverSubtype>();
        
        [IgnoreDataMember]
        public static IReadOnlyCollection<TurnoverSubtype> TeamTurnovers { get; set; }
            = Array.Empty<TurnoverSubtype>();

        private TurnoverViewModel _turnover;
        private StealViewModel _steal;

        [DataMember(IsRequired = true, Name = "turnover")]
        public TurnoverViewModel Turnover { get => _turnover; set => SetMemberAction(out _turnover, value); }

        [DataMember(IsRequired = false, Name = "steal")]
        public StealViewModel Steal { get => _steal; set => SetMemberAction(out _steal, value); }

        public override ContainerType Type => ContainerType.Turnover;

        public override InGameTimeViewModel GameTime => Turnover?.InGameTime;

        protected override int GetMasterActionId() => Turnover?.Id ?? default;
        internal override ActionViewModel GetMasterAction() => Turnover;

        /// <summary>
        /// Turnover first, then steal, each only when set.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (_turnover != null)
            {
                yield return _turnover;
            }
            if (_steal != null)
            {
                yield return _steal;
            }
        }

        /// <summary>
        /// The team list is checked before the personal list, so a player-less subtype found in
        /// both lists is complete. A player-less subtype found in neither list is also complete.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                if (Turnover == null)
                {
                    return false;
                }

                if (Turnover.Subtype == TurnoverSubtype.None)
                {
                    return false;
                }

                if (Turnover.Player == null && Turnover.Subtype.In(TeamTurnovers.AsQueryable()))
                {
                    return true;
                }

                if (Turnover.Player == null && Turnover.Subtype.In(PersonalTurnovers.AsQueryable()))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Unlike the shot container, nothing is delegated to the base; any action other than the
        /// turnover or steal returns false.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (ReferenceEquals(_turnover, action))
            {
                _turnover = null;
            }
            else if (ReferenceEquals(_steal, action))
            {
                _steal = null;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects Turnover to be set; a null Turnover throws when reading TeamId.
        /// </summary>
        public override (ActionViewModel,TeamIdDto) GetActionAndBallPossession(IPossessionChangingActionContainer previousActionContainer)
        {
            return (Turnover, Turnover.TeamId);
        }

        /// <summary>
        /// Always the opponent of the turnover's team, whether or not a steal is logged.
        /// </summary>
        public TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer previousActionContainer, IPossessionChangingActionContainer nextActionContainer)
        {
            return Turnover.TeamId.Opponent();
        }
    }
}
