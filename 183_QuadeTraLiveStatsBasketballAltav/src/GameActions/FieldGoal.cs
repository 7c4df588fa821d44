/*
 * Models a two- or three-point field goal: a shot that carries a court location, shot type,
 * goaltending flag and optional block. Its point value is fixed from the location's points when it
 * is built. The editing code asks it first whether a change is needed and valid, through the
 * ValidateXxx and Check methods, and then applies the change. It joins its block to the children
 * the base shot reports and drops the block link when that child is removed. The static helpers
 * let the same shot-type and point rules be applied before any field goal exists.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class FieldGoal : Shot, IGameActionWithLocation
    {
        /// <summary>
        /// Set once in the constructor and not changed afterwards, even if Location is later
        /// replaced.
        /// </summary>
        private ActionType type;
        public override ActionType Type => type;

        public ShotType ShotType { get; set; }

        /// <summary>
        /// Anything that is not TwoPoints counts as 3, matching the constructor's two-way choice.
        /// </summary>
        public override int ScoringPoints => type == ActionType.TwoPoints ? 2 : 3;

        public CourtLocation Location { get; set; }

        public bool IsDefensiveGoalTending { get; set; }

        public bool IsBlocked => Block != null;

        public Block Block { get; set; }

        public FieldGoal(int id, GameTime gameTime, Team team, CourtLocation location, bool succeeded)
            : base(id, gameTime, team, succeeded)
        {
            Guard.ArgumentNotNull(location, nameof(location));

            Location = location;
            // Any points value other than Two yields ThreePoints. Unlike PointsToActionType, it
            // does not reject unsupported values.
            type = location.Points == Domain.ScoringPoints.Two ? ActionType.TwoPoints : ActionType.ThreePoints;
        }
        
        /// <summary>
        /// Hides the base property with a typed view. The getter casts, so the base rebound must be
        /// a UserRebound or null, or the cast fails at run time.
        /// </summary>
        public new UserRebound Rebound
        {
            get => (UserRebound)base.Rebound;
            set => base.Rebound = value;
        }

        /// <summary>
        /// The base check runs first. If it reports no change, the clash checks are skipped. A
        /// shooter id equal to the assist's or block's player id is rejected with an exception,
        /// because one player cannot fill two roles on the same shot.
        /// </summary>
        public override bool ValidatePlayerId(int? playerId)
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
            // The block, if any, comes before the children the base shot reports.
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (Block != null)
            {
                yield return Block;
            }
        }

        /// <summary>
        /// The base removal runs first. The block link is cleared only when the removed action is
        /// this exact block instance, which also makes IsBlocked false.
        /// </summary>
        public override void RemoveChild(GameAction gameAction)
        {
            base.RemoveChild(gameAction);
            if (Block == gameAction)
            {
                Block = null;
            }
        }

        /// <summary>
        /// Checks run in order: a made shot cannot be blocked, a shot holds at most one block, and
        /// the blocker must pass the opposing team's active-player check.
        /// </summary>
        public void CheckBlockCanBeAdded(int playerId)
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

        /// <summary>
        /// A null id means no blocker is named and passes without a check.
        /// </summary>
        public void ValidateBlockPlayer(int? blockPlayerId)
        {
            if (blockPlayerId != null)
            {
                Team.Opponent.CheckPlayerIsActive(blockPlayerId.Value);
            }
        }

        /// <summary>
        /// Returns false when both the shot type and the fast-break flag already match. Otherwise
        /// the static rule is applied to this goal's action type.
        /// </summary>
        public bool ValidateShotType(ShotType shotType, bool fastBreak)
        {
            if (ShotType == shotType && IsFastBreak == fastBreak)
            {
                return false;
            }

            ValidateShotType(Type, shotType, fastBreak);

            return true;
        }

        /// <summary>
        /// Validates that the specified shot type can be applied to a given field goal type and fastbreak flag or throws an exception.
        /// </summary>
        /// <param name="actionType">The field goal action type.</param>
        /// <param name="shotType">The shot type.</param>
        /// <param name="fastBreak">If this is made during a fast break.</param>
        /// <exception cref="GameException">If this shot type and fastbreak flag are not valid for this action type.</exception>
        public static void ValidateShotType(ActionType actionType, ShotType shotType, bool fastBreak)
        {
            // Only three-pointers are restricted, to None or one of the jump-shot variants. For
            // example, a ThreePoints goal with a layup-style type throws, while any shot type is
            // accepted for TwoPoints.
            if (actionType == ActionType.ThreePoints && 
                shotType.NotIn(
                    Domain.ShotType.None,
                    Domain.ShotType.JumpShot,
                    Domain.ShotType.FloatingJumpShot,
                    Domain.ShotType.FadeawayJumpShot,
                    Domain.ShotType.StepBackJumpShot,
                    Domain.ShotType.PullUpJumpShot,
                    Domain.ShotType.TurnaroundJumpShot
                    ))
            {
                ErrorCode.SpecifiedShotTypeIsNotValidForFieldGoalType.Throw(string.Format(Resources.SpecifiedShotTypeIsNotValidForFieldGoalType, shotType, actionType));
            }
        }

        /// <summary>
        /// Convert from SDK ScoringPoints to internal ActionType.
        /// </summary>
        /// <param name="points">The scoring points for the field goal.</param>
        /// <returns>The ActionType for the field goal.</returns>
        /// <exception cref="System.NotSupportedException">If the ScoringPoints is not two or three.</exception>
        public static ActionType PointsToActionType(ScoringPoints points)
        {
            switch (points)
            {
                case Domain.ScoringPoints.Two:
                    return ActionType.TwoPoints;
                case Domain.ScoringPoints.Three:
                    return ActionType.ThreePoints;
                default:
                    throw new System.NotSupportedException(string.Format(Resources.ScoringPointsAmountIsNotSupportedForFieldGoal, points));
            }
        }

        /// <summary>
        /// Returns true as soon as any one attribute differs. Game times are compared with
        /// CompareTo, so times that compare equal count as unchanged.
        /// </summary>
        public bool DoAttributesDiffer(TeamId teamId, GameTime gameTime, int? playerId, ShotType shotType, bool succeeded, CourtLocation location, bool fastBreak)
        {
            return Team.Id != teamId ||
                GameTime.CompareTo(gameTime) != 0 ||
                PlayerId != playerId ||
                ShotType != shotType ||
                Succeeded != succeeded ||
                !Location.Equals(location) ||
                IsFastBreak != fastBreak;
        }
    }
}
