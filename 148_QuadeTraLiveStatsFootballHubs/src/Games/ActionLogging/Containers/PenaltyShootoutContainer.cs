/*
 * Holds a single penalty-shootout kick and decides when its logging workflow is done, based on the
 * kick's outcome and any video review. The kick is linked back to this container on construction
 * and detached by RemoveAction. GetActions, GetTeamMembers and ToModel report the kick and its
 * score. Only the taker is listed as a team member, and every player is treated as on the pitch
 * before the kick.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal sealed class PenaltyShootoutContainer : GameActionContainer, ITeamMemberContainer, IReviewableContainer
    {
        public override bool IsWorkflowFinished => IsPenaltyShootoutKickCompleted();

        public override Models.Clocks.GameTime GameTime => PenaltyShootoutKick?.GameTime;
        public PenaltyShootoutKick PenaltyShootoutKick { get; private set; }

        public IReviewable ActionUnderReview => PenaltyShootoutKick;
        /// <summary>
        /// Read-only here, unlike the penalty container's Score; it reads straight from the kick.
        /// </summary>
        public Score Score => PenaltyShootoutKick.Score;

        public PenaltyShootoutContainer(PenaltyShootoutKick penaltyShootoutKick)
        {
            this.PenaltyShootoutKick = penaltyShootoutKick;
            penaltyShootoutKick.Container = this;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (this.PenaltyShootoutKick != null)
                yield return this.PenaltyShootoutKick;
        }

        public override void RemoveAction(GameAction action)
        {
            if (this.PenaltyShootoutKick != null && this.PenaltyShootoutKick.Id == action.Id)
            {
                this.PenaltyShootoutKick.Container = null;
                this.PenaltyShootoutKick = null;
            }
        }

        /// <summary>
        /// Decides by outcome. A missing kick or missing outcome is unfinished, and an overturning
        /// review finishes it regardless of outcome. ShotOn is finished at once, ShotOff waits
        /// until WasSaved is set, and Goal waits for GoalConfirmed.
        /// </summary>
        private bool IsPenaltyShootoutKickCompleted()
        {
            if (this.PenaltyShootoutKick == null)
                return false;

            if(this.PenaltyShootoutKick.Var?.Outcome == VarOutcome.ActionOverturned)
                return true;

            switch (this.PenaltyShootoutKick.Outcome)
            {
                case null:
                    return false;
                case PenaltyOutcome.ShotOff:
                    return this.PenaltyShootoutKick.WasSaved != null;
                case PenaltyOutcome.ShotOn:
                    return true;
                case PenaltyOutcome.Goal:
                    return this.PenaltyShootoutKick.GoalConfirmed;
                default:
                    // Any outcome value outside the four handled cases throws instead of guessing
                    // a completion state.
                    throw new ArgumentOutOfRangeException(nameof(this.PenaltyShootoutKick.Outcome), this.PenaltyShootoutKick.Outcome, string.Empty);
            }
        }

        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            if (this.PenaltyShootoutKick.PenaltyTakerPlayerId.HasValue)
                yield return TeamMemberRef.Player(this.PenaltyShootoutKick.PenaltyTakerPlayerId.GetValueOrDefault(), this.PenaltyShootoutKick.TeamId);
        }

        /// <summary>
        /// Returns true for every player id without checking it.
        /// </summary>
        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
        {
            return true;
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.PenaltyShootoutContainer
            {
                Type = Models.Containers.ContainerType.PenaltyShootout,
                PenaltyShootoutKick = PenaltyShootoutKick,
                Score = this.Score
            };
            base.ToModel(model);
            return model;
        }
    }
}
