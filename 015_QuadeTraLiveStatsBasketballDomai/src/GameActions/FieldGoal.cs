/*
 * Represents a two- or three-point shot attempt whose kind and point value follow from its court
 * location. It owns an optional block child alongside the children of its base shot. It validates
 * the shooter, the blocker and the shot type: the shooter is compared with the assisting and
 * blocking players, a block can only be added to a missed shot, and three-pointers take only
 * jump-shot types. DoAttributesDiffer lets callers tell whether an edit changes anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed partial class FieldGoal : Shot, IGameActionWithLocation
    {
        /// <summary>
        /// A location worth any points other than Two counts as a three-pointer, otherwise a
        /// two-pointer.
        /// </summary>
        private ActionType fieldGoalType =>
            Location.Points != ScoringPointsDto.Two ?
            ActionType.ThreePoints :
            ActionType.TwoPoints;

        public FieldGoal(int id, GameTime gameTime, Team team, CourtLocation location, bool succeeded)
            : base(id, gameTime, team, succeeded)
        {
            Guard.ArgumentNotNull(location, "location");

            Location = location;
        }

        public override ActionType Type
        {
            get { return fieldGoalType; }
        }

        public ShotTypeDto ShotType { get; set; }

        public override int ScoringPoints
        {
            // Follows the location: a location worth Three, or any value other than Two, yields 3.
            get { return fieldGoalType == ActionType.TwoPoints ? 2 : 3; }
        }

        public CourtLocation Location { get; set; }

        public bool IsDefensiveGoalTending { get; set; }

        public bool IsBlocked
        {
            get { return Block != null; }
        }

        public Block Block { get; set; }

        /// <summary>
        /// Hides the base rebound behind a typed view. A base rebound that is not a UserRebound,
        /// such as an AutoRebound, reads as null here, while the setter writes straight through.
        /// </summary>
        public new UserRebound Rebound
        {
            get { return base.Rebound as UserRebound; }
            set { base.Rebound = value; }
        }

        /// <summary>
        /// Base validation runs first and returns false for an unchanged id. After that, the new
        /// shooter id is compared with the assist's and the block's player ids, and a match throws.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            if (!base.ValidatePlayerId(playerId))
            {
                return false;
            }

            if (Assist?.PlayerId == playerId)
            {
                throw ErrorCode.PlayerCannotBeAssignedToAction.Exception(Resources.PlayerCannotBeAssignedToAction);
            }

            if (Block?.PlayerId == playerId)
            {
                throw ErrorCode.PlayerCannotBeAssignedToAction.Exception(Resources.PlayerCannotBeAssignedToAction);
            }

            return true;
        }

        public override IEnumerable<GameAction> GetChildren()
        {
            // The block is listed before the base shot's children.
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (Block != null)
            {
                yield return Block;
            }
        }

        public override void RemoveChild(GameAction gameAction)
        {
            // The base removal runs first; Block is then cleared only when it is the same instance
            // being removed.
            base.RemoveChild(gameAction);
            if (Block == gameAction)
            {
                Block = null;
            }
        }

        /// <summary>
        /// Checks run in order: a made shot cannot be blocked, a second block is refused, and then
        /// the blocker must be active on the opposing team.
        /// </summary>
        public void CheckBlockCanBeAdded(long playerId)
        {
            if (Succeeded)
            {
                ErrorCode.CannotRegisterBlockForMadeShot.Throw(Resources.CannotRegisterBlockForMadeShot);
            }

            if (Block != null)
            {
                ErrorCode.BlockAlreadyRegisteredForSpecifiedShot.Throw(Resources.BlockAlreadyRegisteredForSpecifiedShot);
            }
            ValidateBlockPlayer(playerId);
        }

        public void ValidateBlockPlayer(long? blockPlayerId)
        {
            // A null id is accepted without a check.
            if (blockPlayerId.HasValue)
            {
                Team.Opponent.CheckPlayerIsActive(blockPlayerId.Value);
            }
        }

        /// <summary>
        /// Returns false when both the shot type and the fast-break flag are unchanged. Otherwise
        /// only the shot type is validated against the current field goal kind.
        /// </summary>
        public bool ValidateShotType(ShotTypeDto shotType, bool fastBreak)
        {
            if (ShotType == shotType && IsFastBreak == fastBreak)
            {
                return false;
            }
            ValidateShotType(Type, shotType);
            return true;
        }

        /// <summary>
        /// Only three-pointers are limited, to None or jump-shot variants; two-pointers accept any
        /// shot type.
        /// </summary>
        public static void ValidateShotType(ActionType actionType, ShotTypeDto shotType)
        {
            if (actionType == ActionType.ThreePoints &&
                shotType.NotIn(
                    ShotTypeDto.None,
                    ShotTypeDto.JumpShot,
                    ShotTypeDto.FloatingJumpShot,
                    ShotTypeDto.FadeawayJumpShot,
                    ShotTypeDto.StepBackJumpShot,
                    ShotTypeDto.PullUpJumpShot,
                    ShotTypeDto.TurnaroundJumpShot))
            {
                ErrorCode.SpecifiedShotTypeIsNotValidForFieldGoalType.Throw(string.Format(Resources.SpecifiedShotTypeIsNotValidForFieldGoalType, shotType, actionType));
            }
        }

        /// <summary>
        /// Maps Two to two points and Three to three; any other value throws NotSupportedException.
        /// </summary>
        public static ActionType PointsToActionType(ScoringPointsDto? points) => points switch
        {
            ScoringPointsDto.Two => ActionType.TwoPoints,
            ScoringPointsDto.Three => ActionType.ThreePoints,
            _ => throw new NotSupportedException(string.Format(Resources.ScoringPointsAmountIsNotSupportedForFieldGoal, points))
        };

        public bool DoAttributesDiffer(TeamIdDto teamId, GameTime gameTime, long? playerId, ShotTypeDto shotType,
                                       bool succeeded, CourtLocation location, bool fastBreak)
        {
            // Any single difference counts; for example, identical values except fastBreak still
            // return true.
            return Team.Id != teamId
                || GameTime.CompareTo(gameTime) != 0
                || PlayerId != playerId
                || ShotType != shotType
                || Succeeded != succeeded
                || !Location.Equals(location)
                || IsFastBreak != fastBreak;
        }
    }
}
