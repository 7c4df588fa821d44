/*
 * Groups a field-goal attempt with its follow-up actions: an optional block, plus an assist and a
 * rebound inherited from the scoring base container. Which follow-ups count depends on whether the
 * shot succeeded, and that choice runs through action listing, completeness, rebound need and the
 * ball possession that results. The shot is the master action, supplying the id, game time and
 * score change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Block;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract, DebuggerDisplay("ID={Id}, Order={OrderNumber}, Type={Type,nq}, ShotType={Shot?.ShotType.ToString(), nq}, Made={Shot?.Succeeded, nq}")]
    public sealed class ShotContainerViewModel : ScoringActionContainerViewModel, IPossessionChangingActionContainer
    {
        /// <summary>
        /// Setters write these through SetMemberAction, but RemoveAction nulls them directly.
        /// </summary>
        private FieldGoalViewModel _shot;
        private BlockViewModel _block;

        [DataMember(IsRequired = true, Name = "shot")]
        public FieldGoalViewModel Shot { get => _shot; set => SetMemberAction(out _shot, value); }

        [DataMember(IsRequired = false, Name = "block")]
        public BlockViewModel Block { get => _block; set => SetMemberAction(out _block, value); }

        public override ContainerType Type => ContainerType.Shot;

        public override InGameTimeViewModel GameTime => Shot?.InGameTime;

        /// <summary>
        /// Falls back to 0 while no shot is set.
        /// </summary>
        protected override int GetMasterActionId() => Shot?.Id ?? default;
        internal override ActionViewModel GetMasterAction() => Shot;

        [DataMember(IsRequired = true, Name = "isDeadBallReboundAllowed")]
        public bool IsDeadBallReboundAllowed { get; set; }

        /// <summary>
        /// Yields the shot first; a made shot adds only the assist, a missed shot adds the block
        /// and then the rebound, so a stored block or rebound on a made shot is not listed.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (_shot == null)
            {
                yield break;
            }
            yield return _shot;
            if (_shot.Succeeded)
            {
                if (Assist != null)
                {
                    yield return Assist;
                }
            }
            else
            {
                if (_block != null)
                {
                    yield return _block;
                }
                if (Rebound != null)
                {
                    yield return Rebound;
                }
            }
        }

        /// <summary>
        /// Examples: shot with player and made → complete; missed with no rebound and
        /// IsNoReboundAllowed false → incomplete; made wrong-basket shot without a player → still
        /// complete via the second branch.
        /// </summary>
        public override bool IsComplete => Shot != null && (Shot?.Player != null && (Shot.Succeeded || IsNoReboundAllowed || Rebound != null) || (Shot.Succeeded && Shot.Subtype == FieldGoalSubtype.WrongBasket));

        /// <summary>
        /// Only the shot and block are cleared here; any other action, such as the assist or
        /// rebound, is handed to the base container.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (ReferenceEquals(_shot, action))
            {
                _shot = null;
            }
            else if (ReferenceEquals(_block, action))
            {
                _block = null;
            }
            else
            {
                return base.RemoveAction(action);
            }
            return true;
        }

        /// <summary>
        /// A made two-point shot gives new Score(PointsMade, TeamId); with no shot the change is
        /// Score.Empty.
        /// </summary>
        internal override Score GetScoreChange()
        {
            if (_shot == null)
            {
                return Score.Empty;
            }
            return new Score(Shot.PointsMade, Shot.TeamId);
        }

        /// <summary>
        /// With no shot, Shot?.Succeeded is null, which is not false, so this returns false.
        /// </summary>
        internal override bool NeedsRebound() => Rebound == null && Shot?.Succeeded == false;

        internal override bool IsShotBlocked => Block != null;

        /// <summary>
        /// Expects Shot to be set; a null Shot throws when reading TeamId.
        /// </summary>
        public override (ActionViewModel, TeamIdDto) GetActionAndBallPossession(IPossessionChangingActionContainer previousActionContainer)
        {
            return (Shot, Shot.TeamId);
        }

        /// <summary>
        /// Made shot → the opponent of the shooting team; missed → the rebounding team, or the
        /// shooting team while no rebound is logged.
        /// </summary>
        public TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer previousActionContainer,
            IPossessionChangingActionContainer __)
        {
            if (Shot.Succeeded)
            {
                return Shot.TeamId.Opponent();
            }

            return Rebound?.TeamId ?? Shot.TeamId;
        }
    }
}
